/*
 * Orders file paths by last write time, newest first, because the arguments are swapped in the
 * comparison.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Microsoft.VisualBasic.CompilerServices;
namespace MyBackupRobo
{
	internal class flSort
	{
		public static int CompareLastWriteTime(string fileX, string fileY)
		{
			return DateTime.Compare(File.GetLastWriteTime(fileY), File.GetLastWriteTime(fileX));
		}
	}
}
