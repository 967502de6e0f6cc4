/*
 * Declares an empty class with no members.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using MyBackupRobo;
namespace MyBackupRobo
{
	public class Class2
	{
	}
}
