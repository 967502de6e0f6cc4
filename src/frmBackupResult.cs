/*
 * Shows the outcome of a finished backup. On load it reads the result, start and end times and
 * elapsed span from Module1, then sets the status colour, messages, log-button visibility and
 * button layout. OK exits the whole application in Daily run mode and otherwise just closes this
 * form. The log button opens Form4 on its second radio option. Closing the form resets
 * Module1.HideOpenLogButton, so that flag applies only to the dialog shown while it was set.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace MyBackupRobo;

public partial class frmBackupResult : Form
{

	internal virtual Label lblStatusIcon
	{
		get
		{
			return _lblStatusIcon;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblStatusIcon = value;
		}
	}

	internal virtual Label lblResultTitle
	{
		get
		{
			return _lblResultTitle;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblResultTitle = value;
		}
	}

	internal virtual Label lblResultMessage
	{
		get
		{
			return _lblResultMessage;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblResultMessage = value;
		}
	}

	internal virtual Label Label1
	{
		get
		{
			return _Label1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_Label1 = value;
		}
	}

	internal virtual Label lblStartTime
	{
		get
		{
			return _lblStartTime;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblStartTime = value;
		}
	}

	internal virtual Label lblEndCaption
	{
		get
		{
			return _lblEndCaption;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblEndCaption = value;
		}
	}

	internal virtual Label lblEndTime
	{
		get
		{
			return _lblEndTime;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblEndTime = value;
		}
	}

	internal virtual Button btnOpenLog
	{
		get
		{
			return _btnOpenLog;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// The handler is detached from the old button before being attached to the new one, so
			// reassigning the control leaves exactly one click handler on the current button and
			// none on the old one.
			EventHandler value2 = btnOpenLog_Click;
			Button btnOpenLog = _btnOpenLog;
			if (btnOpenLog != null)
			{
				btnOpenLog.Click -= value2;
			}
			_btnOpenLog = value;
			btnOpenLog = _btnOpenLog;
			if (btnOpenLog != null)
			{
				btnOpenLog.Click += value2;
			}
		}
	}

	internal virtual Button btnOK
	{
		get
		{
			return _btnOK;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler value2 = btnOK_Click;
			Button btnOK = _btnOK;
			if (btnOK != null)
			{
				btnOK.Click -= value2;
			}
			_btnOK = value;
			btnOK = _btnOK;
			if (btnOK != null)
			{
				btnOK.Click += value2;
			}
		}
	}

	internal virtual Label lblElapsedCaption
	{
		get
		{
			return _lblElapsedCaption;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblElapsedCaption = value;
		}
	}

	internal virtual Label lblElapsedTime
	{
		get
		{
			return _lblElapsedTime;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblElapsedTime = value;
		}
	}

	internal virtual Label lblResultMessage2
	{
		get
		{
			return _lblResultMessage2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblResultMessage2 = value;
		}
	}

	internal virtual Label lblTrialRemaining
	{
		get
		{
			return _lblTrialRemaining;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblTrialRemaining = value;
		}
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		// In Daily mode the application ends here instead of only this form closing.
		if (Module1.CurrentRunMode == Module1.BackupRunMode.Daily)
		{
			global::System.Windows.Forms.Application.Exit();
		}
		else
		{
			Close();
		}
	}

	private void ArrangeButtons()
	{
		if (btnOpenLog.Visible)
		{
			// Centres both buttons with a 16-pixel gap between them. With a 504-wide client area
			// and two 75-wide buttons, (504 - 75 - 16 - 75) / 2 = 169, so OK starts at 169 + 75 +
			// 16 = 260. An overflow throws because of checked.
			btnOpenLog.Left = checked(ClientSize.Width - btnOpenLog.Width - 16 - btnOK.Width) / 2;
			btnOK.Left = checked(btnOpenLog.Right + 16);
		}
		else
		{
			// With OK alone, integer division centres it: (504 - 75) / 2 = 214.
			btnOK.Left = checked(ClientSize.Width - btnOK.Width) / 2;
		}
	}

	private void frmBackupResult_Load(object sender, EventArgs e)
	{
		// A result not matched here keeps the designer defaults of a green icon, success texts and
		// a hidden log button, but times and layout are still filled in below.
		switch (Module1.BackupResult)
		{
		case Module1.BackupResultType.Success:
			lblStatusIcon.ForeColor = Color.LimeGreen;
			btnOpenLog.Visible = false;
			lblResultTitle.Text = "バックアップは正常に完了しました。";
			lblResultMessage.Text = "今日も大切なデータを保護しました。";
			break;
		case Module1.BackupResultType.PartialSuccess:
			lblStatusIcon.ForeColor = Color.FromArgb(255, 210, 0);
			btnOpenLog.Visible = true;
			lblResultTitle.Text = "バックアップは完了しました。";
			lblResultMessage.Text = "一部コピーできなかったファイルがあります。";
			lblResultMessage2.Text = "必要に応じてログをご確認ください。";
			break;
		case Module1.BackupResultType.Failed:
			lblStatusIcon.ForeColor = Color.Red;
			// On failure the log button can be suppressed through a Module1 flag, which FormClosed
			// clears again.
			btnOpenLog.Visible = !Module1.HideOpenLogButton;
			lblResultTitle.Text = "バックアップに失敗しました。";
			lblResultMessage.Text = "アクセス権、バックアップ先の容量不足や切断などにより、";
			lblResultMessage2.Text = "バックアップを完了できませんでした。";
			break;
		}
		// This must follow the switch, because the layout depends on whether the log button was
		// made visible.
		ArrangeButtons();
		lblStartTime.Text = Module1.BackupStartTime.ToString("yyyy/MM/dd HH:mm:ss");
		lblEndTime.Text = Module1.BackupEndTime.ToString("yyyy/MM/dd HH:mm:ss");
		TimeSpan backupElapsedTime = Module1.BackupElapsedTime;
		// Only the largest nonzero unit and those below it are shown; e.g. 8 min 12 s gives "8分
		// 12秒". Hours counts whole hours, so a run of 25 hours shows as 25 hours.
		lblElapsedTime.Text = ((!(backupElapsedTime.TotalHours >= 1.0)) ? ((!(backupElapsedTime.TotalMinutes >= 1.0)) ? $"{backupElapsedTime.Seconds}秒" : $"{backupElapsedTime.Minutes}分 {backupElapsedTime.Seconds}秒") : $"{(int)backupElapsedTime.TotalHours}時間 {backupElapsedTime.Minutes}分 {backupElapsedTime.Seconds}秒");
		// An activated license skips the trial notice entirely.
		if (BRLicense.IsActivated())
		{
			return;
		}
		int num = BRTrial.DaysRemaining();
		DateTime? lastTrialDate = BRTrial.GetLastTrialDate();
		// The notice appears only when 1 to 3 days remain and a last trial date exists. For
		// example, 2 days shows it, while 0 or 4 days leave it hidden.
		if (num >= 1 && num <= 3 && lastTrialDate.HasValue)
		{
			lblTrialRemaining.Text = "無料試用期間は" + lastTrialDate.Value.ToString("M月d日") + "までです。";
			lblTrialRemaining.Visible = true;
		}
	}

	private void btnOpenLog_Click(object sender, EventArgs e)
	{
		Form4 form = new Form4();
		form.Show(this);
		// Form4 is shown first and then switched to its second radio option. The first list entry
		// is selected only when the list is not empty.
		form.RadioButton2.Checked = true;
		if (form.ListBox1.Items.Count > 0)
		{
			form.ListBox1.SelectedIndex = 0;
		}
		form.Activate();
	}

	private void frmBackupResult_FormClosed(object sender, FormClosedEventArgs e)
	{
		// Clearing the flag means the next result dialog shows the log button on failure unless
		// the flag is set again.
		Module1.HideOpenLogButton = false;
	}
}
