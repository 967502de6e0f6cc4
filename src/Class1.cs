/*
 * Holds two nested settings containers: one for backup source, target, log, exclusion and type
 * values, and one for automatic backup with a daily time that defaults to 2:00.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using MyBackupRobo;
namespace MyBackupRobo
{
	public class Class1
	{
		public class clsSettingSave
		{
			public string buSource;

			public string buTarget;

			public string buLog;

			public int buLogDel;

			public string exDir;

			public int buType;

			public string exFiles;

			public string exWild;
		}

		public class clsSettingSave2
		{
			public int auto_bu = 0;

			public int daily_hour = 2;

			public int daily_minute = 0;
		}
	}
}
