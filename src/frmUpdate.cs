/*
 * Shows an update dialog that looks up the latest version, downloads its installer with progress,
 * and verifies its signature before handing it to the caller. Loading fills in the current and
 * latest version labels from ModuleUpdate. The update button downloads, verifies, and on success
 * sets InstallerPath and UpdateReady and closes with OK. Every failure, and the later button,
 * closes with Cancel; an installer that fails verification is deleted first. After the dialog
 * closes, the caller reads UpdateReady and InstallerPath.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
namespace MyBackupRobo
{
	/// <summary>
	/// Each control is reached through a property. For both buttons the setter also rewires Click,
	/// so the assignments in InitializeComponent connect the handlers.
	/// </summary>
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class frmUpdate : Form
	{
		// =========================
		// Designer Code
		// =========================
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// The version texts set here are placeholders that frmUpdate_Load overwrites.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			lblTitle = new Label();
			lblMsg = new Label();
			lblCurrent = new Label();
			lblLatest = new Label();
			lblStatus = new Label();
			prgDownload = new ProgressBar();
			cmdUpdate = new Button();
			cmdLater = new Button();
			SuspendLayout();
			lblTitle.AutoSize = false;
			lblTitle.Font = new Font("Yu Gothic UI", 15f, FontStyle.Bold);
			lblTitle.Location = new Point(24, 22);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(480, 38);
			lblTitle.Text = "新しいバージョンが公開されています";
			lblMsg.Location = new Point(27, 75);
			lblMsg.Name = "lblMsg";
			lblMsg.Size = new Size(470, 48);
			lblMsg.Text = "BackupRoboの新しいバージョンが利用できます。\r\nアップデートしても設定やライセンス情報は引き継がれます。";
			lblCurrent.Location = new Point(27, 143);
			lblCurrent.Name = "lblCurrent";
			lblCurrent.Size = new Size(230, 25);
			lblCurrent.Text = "現在のバージョン：2.0.0";
			lblLatest.Location = new Point(270, 143);
			lblLatest.Name = "lblLatest";
			lblLatest.Size = new Size(230, 25);
			lblLatest.Text = "新しいバージョン：2.0.1";
			lblStatus.Location = new Point(27, 192);
			lblStatus.Name = "lblStatus";
			lblStatus.Size = new Size(470, 24);
			lblStatus.Text = "アップデートの準備ができています。";
			prgDownload.Location = new Point(27, 223);
			prgDownload.Name = "prgDownload";
			prgDownload.Size = new Size(470, 18);
			prgDownload.Minimum = 0;
			prgDownload.Maximum = 100;
			prgDownload.Value = 0;
			cmdUpdate.Location = new Point(354, 275);
			cmdUpdate.Name = "cmdUpdate";
			cmdUpdate.Size = new Size(143, 38);
			cmdUpdate.Text = "今すぐ更新";
			cmdUpdate.UseVisualStyleBackColor = true;
			cmdLater.Location = new Point(240, 275);
			cmdLater.Name = "cmdLater";
			cmdLater.Size = new Size(100, 38);
			cmdLater.Text = "後で";
			cmdLater.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new SizeF(7f, 15f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(525, 340);
			Controls.Add(lblTitle);
			Controls.Add(lblMsg);
			Controls.Add(lblCurrent);
			Controls.Add(lblLatest);
			Controls.Add(lblStatus);
			Controls.Add(prgDownload);
			Controls.Add(cmdUpdate);
			Controls.Add(cmdLater);
			Font = new Font("Yu Gothic UI", 9f);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmUpdate";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "BackupRobo アップデート";
			ResumeLayout(false);
		}

		// =========================
		// コントロール
		// =========================
		private Label _lblTitle;

		internal virtual Label lblTitle
		{
			get
			{
				return _lblTitle;
			}

			// Synchronized makes the setter lock on the form instance while it assigns.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblTitle = value;
			}
		}

		private Label _lblMsg;

		internal virtual Label lblMsg
		{
			get
			{
				return _lblMsg;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblMsg = value;
			}
		}

		private Label _lblCurrent;

		internal virtual Label lblCurrent
		{
			get
			{
				return _lblCurrent;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblCurrent = value;
			}
		}

		private Label _lblLatest;

		internal virtual Label lblLatest
		{
			get
			{
				return _lblLatest;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblLatest = value;
			}
		}

		private Label _lblStatus;

		internal virtual Label lblStatus
		{
			get
			{
				return _lblStatus;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblStatus = value;
			}
		}

		private ProgressBar _prgDownload;

		internal virtual ProgressBar prgDownload
		{
			get
			{
				return _prgDownload;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_prgDownload = value;
			}
		}

		private Button _cmdUpdate;

		internal virtual Button cmdUpdate
		{
			get
			{
				return _cmdUpdate;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Detaching from the old button before attaching to the new one means a replaced
				// button stops firing, and the handler is never attached twice.
				EventHandler val = cmdUpdate_Click;
				Button button = _cmdUpdate;
				if (button != null)
				{
					button.Click -= val;
				}

				_cmdUpdate = value;
				button = _cmdUpdate;
				if (button != null)
				{
					button.Click += val;
				}
			}
		}

		private Button _cmdLater;

		internal virtual Button cmdLater
		{
			get
			{
				return _cmdLater;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler val = cmdLater_Click;
				Button button = _cmdLater;
				if (button != null)
				{
					button.Click -= val;
				}

				_cmdLater = value;
				button = _cmdLater;
				if (button != null)
				{
					button.Click += val;
				}
			}
		}

		// =========================
		// Designer Code ここまで
		// =========================
		private IContainer components;

		private bool _UpdateReady;

		private string _InstallerPath;

		/// <summary>
		/// The Load handler is added here, while the Click handlers are attached when
		/// InitializeComponent assigns the button properties.
		/// </summary>
		public frmUpdate()
		{
			Load += new EventHandler(frmUpdate_Load);
			UpdateReady = false;
			InstallerPath = null;
			InitializeComponent();
		}

		/// <summary>
		/// Set to true only after the installer's signature has been verified.
		/// </summary>
		public bool UpdateReady
		{
			get
			{
				return _UpdateReady;
			}

			set
			{
				_UpdateReady = value;
			}
		}

		public string InstallerPath
		{
			get
			{
				return _InstallerPath;
			}

			set
			{
				_InstallerPath = value;
			}
		}

		private async void frmUpdate_Load(object sender, EventArgs e)
		{
			lblCurrent.Text = "現在のバージョン：" + Application.ProductVersion;
			lblLatest.Text = "新しいバージョン：確認中...";
			// The await resumes on the UI thread, but the form may have closed in the meantime,
			// hence the disposal check below.
			string latest = await ModuleUpdate.GetLatestVersionAsync();
			if (!IsDisposed && !Disposing)
			{
				// A null or empty result means the lookup failed.
				if (string.IsNullOrEmpty(latest))
				{
					lblLatest.Text = "新しいバージョン：取得できませんでした";
				}
				else
				{
					lblLatest.Text = "新しいバージョン：" + latest;
				}
			}
		}

		private async void cmdUpdate_Click(object sender, EventArgs e)
		{
			// Disabling both buttons and the title-bar box stops the dialog from being closed or
			// restarted during the download.
			cmdUpdate.Enabled = false;
			cmdLater.Enabled = false;
			ControlBox = false;
			prgDownload.Value = 0;
			lblStatus.Text = "ダウンロードしています...";
			// Progress<int> is created on the UI thread, so its callback runs there and can update
			// controls. The bar value is clamped to 0–100 because ProgressBar throws outside its
			// range; the label shows the raw value.
			IProgress<int> progress = new Progress<int>(delegate(int percent)
			{
				prgDownload.Value = Math.Max(0, Math.Min(100, percent));
				lblStatus.Text = "ダウンロードしています... " + percent.ToString() + "%";
			});
			// A null or empty path signals a failed download.
			string installerPath = await ModuleUpdate.DownloadWithProgressAsync(progress);
			if (string.IsNullOrEmpty(installerPath))
			{
				lblStatus.Text = "ダウンロードに失敗しました。";
				MessageBox.Show("インストーラーをダウンロードできませんでした。\r\n\r\nインターネット接続を確認してください。\r\n現在のバージョンはそのままご利用いただけます。\r\n次回の起動時に、もう一度更新をお試しください。", "BackupRobo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				DialogResult = DialogResult.Cancel;
				Close();
			}
			else
			{
				lblStatus.Text = "電子署名を確認しています...";
				prgDownload.Value = 100;
				// Yielding lets the message loop handle pending work, such as repainting the
				// status text, before the synchronous signature check blocks the UI thread.
				await Task.Yield();
				if (ModuleUpdate.VerifyInstaller(installerPath))
				{
					lblStatus.Text = "電子署名の確認が完了しました。";
					// These are set before Close so the caller sees them once ShowDialog returns.
					InstallerPath = installerPath;
					UpdateReady = true;
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					try
					{
						// A failed delete is ignored; the error message is still shown.
						File.Delete(installerPath);
					}
					catch (Exception projectError)
					{
						ProjectData.SetProjectError(projectError);
						ProjectData.ClearProjectError();
					}
					lblStatus.Text = "電子署名の検証に失敗しました。";
					MessageBox.Show("インストーラーの電子署名を確認できませんでした。\r\n安全のためアップデートを中止します。\r\n\r\n現在のバージョンはそのままご利用いただけます。\r\n次回の起動時に、もう一度更新をお試しください。\r\n繰り返し発生する場合は、サポートへお問い合わせください。", "BackupRobo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					DialogResult = DialogResult.Cancel;
					Close();
				}
			}
		}

		private void cmdLater_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Re-enables the buttons and the title-bar box that the update click disables.
		/// </summary>
		private void ResetButtons()
		{
			cmdUpdate.Enabled = true;
			cmdLater.Enabled = true;
			ControlBox = true;
		}
	}
}
