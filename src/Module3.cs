/*
 * Encrypts and decrypts strings and files with a password, and reformats a space-separated date
 * string. Each crypto method first calls GenerateKeyFromPassword, which derives the key and IV
 * from the password with PBKDF2 (Rfc2898DeriveBytes) and a fixed salt. The same password always
 * gives the same key and IV, so text encrypted by one call can be decrypted by the matching call
 * later. The string methods wrap the ciphertext in Base64; the file methods stream it in 1024-byte
 * chunks.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace MyBackupRobo
{
	[StandardModule()]
	internal sealed class Module3
	{
public static DataSet mySerial = new DataSet();
public static string appSerial;
public static DataTable mySerial_TABLE;
public static DataRow dtRow;
public static DataRow[] dataRow;
public static string EncryptString(string sourceString, string password)
		{
			// RijndaelManaged defaults to a 256-bit key and a 128-bit block, so 32 key bytes and
			// 16 IV bytes are derived.
			RijndaelManaged rijndael = new RijndaelManaged();
			byte[] key = new byte[] {};
			byte[] iv = new byte[] {};
			GenerateKeyFromPassword(password, rijndael.KeySize, ref key, rijndael.BlockSize, ref iv);
			
			rijndael.Key = key;
			rijndael.IV = iv;
			byte[] strBytes = Encoding.UTF8.GetBytes(sourceString);
			ICryptoTransform encryptor = rijndael.CreateEncryptor();
			byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
			encryptor.Dispose();
			
			return Convert.ToBase64String(encBytes);
		}
/// <summary>
/// Invalid Base64 throws FormatException; a wrong password usually fails during padding removal and
/// throws too.
/// </summary>
public static string DecryptString(string sourceString, string password)
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			byte[] key = new byte[] {};
			byte[] iv = new byte[] {};
			GenerateKeyFromPassword(password, rijndael.KeySize, ref key, rijndael.BlockSize, ref iv);
			
			rijndael.Key = key;
			rijndael.IV = iv;
			byte[] strBytes = Convert.FromBase64String(sourceString);
			ICryptoTransform decryptor = rijndael.CreateDecryptor();
			byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
			decryptor.Dispose();
			return Encoding.UTF8.GetString(decBytes);
		}

/// <summary>
/// Expects tokens in the order weekday, month abbreviation, day, time, year. The month is looked up
/// in the invariant culture's names, e.g. "Mar" gives index 2, which becomes "03". The weekday is
/// then recalculated and written as a full name in the system's language, followed by a full-width
/// space and the time.
/// </summary>
public static string log_dConvert(string d)
		{
			string[] s = new string[6];
			s = d.Split(' ');
			DateTimeFormatInfo sT = new DateTimeFormatInfo();
			s[1] = (Array.IndexOf(sT.AbbreviatedMonthNames, s[1]) + 1).ToString().PadLeft(2, '0');
			string aaa = s[4] + "年 " + s[1] + "月 " + s[2] + "日 ";
			aaa = aaa + DateAndTime.WeekdayName(DateAndTime.Weekday(Conversions.ToDate(aaa), Constants.vbSunday), false, Constants.vbUseSystemDayOfWeek) + "　" + s[3];
			return aaa;
		}

		//【暗号化】
		// 暗号化に使用する鍵をパスワードから生成する
		// keyが鍵、ivは初期化ベクトル
        private static void GenerateKeyFromPassword(string password, int keySize, ref byte[] key, int blockSize, ref byte[] iv)
        {
            // Because the salt is fixed, the derivation depends only on the password.
            byte[] salt = Encoding.UTF8.GetBytes("saltは必ず8バイト以上");
            Rfc2898DeriveBytes rfc2898 = new Rfc2898DeriveBytes(password, salt);
            rfc2898.IterationCount = 1000;
            // Bits become bytes, e.g. 256 / 8 = 32. The key and the IV are read one after the
            // other from the same derived stream, so they differ.
            key = rfc2898.GetBytes((int)Math.Round(keySize / 8.0));
            iv = rfc2898.GetBytes((int)Math.Round(blockSize / 8.0));
        }

		// 指定されたファイルを暗号化する
		// sourceFile:暗号化するファイルのパス
		// destFile:暗号化されたファイルのパス
		// password:暗号化に使用するパスワード
public static void EncryptFile(string sourceFile, string destFile, string password)
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			byte[] key = new byte[] {};
			byte[] iv = new byte[] {};
			GenerateKeyFromPassword(password, rijndael.KeySize, ref key, rijndael.BlockSize, ref iv);
			rijndael.Key = key;
			rijndael.IV = iv;
			using FileStream destStream = new FileStream(destFile, FileMode.Create, FileAccess.Write);
			ICryptoTransform encryptor = rijndael.CreateEncryptor();
			using CryptoStream encStream = new CryptoStream(destStream, encryptor, CryptoStreamMode.Write);
			using FileStream sourceStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
			byte[] buffer = new byte[1024];
			while (true)
			{
				var readSize = sourceStream.Read(buffer, 0, buffer.Length);
				if (readSize == 0)
				{
					break;
				}
				encStream.Write(buffer, 0, readSize);
			}
			sourceStream.Close();
			// Closing the CryptoStream writes the final padded block, so it must happen before
			// destStream closes, or the output is cut short.
			encStream.Close();
			encryptor.Dispose();
			destStream.Close();
		}

		// 指定されたファイルを復号化する
		// sourceFile:復号化するファイルのパス
		// destFile:復号化されたファイルのパス
		// password:復号化に使用するパスワード
public static void DecryptFile(string sourceFile, string destFile, string password)
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			byte[] key = new byte[] {};
			byte[] iv = new byte[] {};
			GenerateKeyFromPassword(password, rijndael.KeySize, ref key, rijndael.BlockSize, ref iv);
			rijndael.Key = key;
			rijndael.IV = iv;
			using FileStream sourceStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
			ICryptoTransform decryptor = rijndael.CreateDecryptor();
			using CryptoStream decStream = new CryptoStream(sourceStream, decryptor, CryptoStreamMode.Read);
			using FileStream destStream = new FileStream(destFile, FileMode.Create, FileAccess.Write);
			byte[] buffer = new byte[1024];
			while (true)
			{
				var readSize = decStream.Read(buffer, 0, buffer.Length);
				if (readSize == 0)
				{
					break;
				}
				destStream.Write(buffer, 0, readSize);
			}
			destStream.Close();
			decStream.Close();
			decryptor.Dispose();
			sourceStream.Close();
		}
	}
}
