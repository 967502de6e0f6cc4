using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace MyBackupRobo;

[DesignerGenerated]
public partial class frmBackupResult : global::System.Windows.Forms.Form
{
	private global::System.ComponentModel.IContainer components;

	[AccessedThroughProperty("lblStatusIcon")]
	private global::System.Windows.Forms.Label _lblStatusIcon;

	[AccessedThroughProperty("lblResultTitle")]
	private global::System.Windows.Forms.Label _lblResultTitle;

	[AccessedThroughProperty("lblResultMessage")]
	private global::System.Windows.Forms.Label _lblResultMessage;

	[AccessedThroughProperty("Label1")]
	private global::System.Windows.Forms.Label _Label1;

	[AccessedThroughProperty("lblStartTime")]
	private global::System.Windows.Forms.Label _lblStartTime;

	[AccessedThroughProperty("lblEndCaption")]
	private global::System.Windows.Forms.Label _lblEndCaption;

	[AccessedThroughProperty("lblEndTime")]
	private global::System.Windows.Forms.Label _lblEndTime;

	[AccessedThroughProperty("btnOpenLog")]
	private global::System.Windows.Forms.Button _btnOpenLog;

	[AccessedThroughProperty("btnOK")]
	private global::System.Windows.Forms.Button _btnOK;

	[AccessedThroughProperty("lblElapsedCaption")]
	private global::System.Windows.Forms.Label _lblElapsedCaption;

	[AccessedThroughProperty("lblElapsedTime")]
	private global::System.Windows.Forms.Label _lblElapsedTime;

	[AccessedThroughProperty("lblResultMessage2")]
	private global::System.Windows.Forms.Label _lblResultMessage2;

	[AccessedThroughProperty("lblTrialRemaining")]
	private global::System.Windows.Forms.Label _lblTrialRemaining;

	public frmBackupResult()
	{
		base.Load += new global::System.EventHandler(frmBackupResult_Load);
		base.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(frmBackupResult_FormClosed);
		InitializeComponent();
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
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

	[global::System.Diagnostics.DebuggerStepThrough]
	private void InitializeComponent()
	{
		global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmBackupResult));
		lblStatusIcon = new global::System.Windows.Forms.Label();
		lblResultTitle = new global::System.Windows.Forms.Label();
		lblResultMessage = new global::System.Windows.Forms.Label();
		Label1 = new global::System.Windows.Forms.Label();
		lblStartTime = new global::System.Windows.Forms.Label();
		lblEndCaption = new global::System.Windows.Forms.Label();
		lblEndTime = new global::System.Windows.Forms.Label();
		btnOpenLog = new global::System.Windows.Forms.Button();
		btnOK = new global::System.Windows.Forms.Button();
		lblElapsedCaption = new global::System.Windows.Forms.Label();
		lblElapsedTime = new global::System.Windows.Forms.Label();
		lblResultMessage2 = new global::System.Windows.Forms.Label();
		lblTrialRemaining = new global::System.Windows.Forms.Label();
		SuspendLayout();
		lblStatusIcon.AutoSize = true;
		lblStatusIcon.Font = new global::System.Drawing.Font("MS UI Gothic", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 128);
		lblStatusIcon.ForeColor = global::System.Drawing.Color.LimeGreen;
		lblStatusIcon.Location = new global::System.Drawing.Point(32, 36);
		lblStatusIcon.Name = "lblStatusIcon";
		lblStatusIcon.Size = new global::System.Drawing.Size(23, 16);
		lblStatusIcon.TabIndex = 0;
		lblStatusIcon.Text = "●";
		lblResultTitle.AutoSize = true;
		lblResultTitle.Font = new global::System.Drawing.Font("MS UI Gothic", 12f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 128);
		lblResultTitle.ForeColor = global::System.Drawing.SystemColors.ControlDarkDark;
		lblResultTitle.Location = new global::System.Drawing.Point(59, 35);
		lblResultTitle.Name = "lblResultTitle";
		lblResultTitle.Size = new global::System.Drawing.Size(242, 16);
		lblResultTitle.TabIndex = 1;
		lblResultTitle.Text = "バックアップは正常に完了しました。";
		lblResultTitle.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		lblResultMessage.Font = new global::System.Drawing.Font("MS UI Gothic", 9.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 128);
		lblResultMessage.Location = new global::System.Drawing.Point(59, 69);
		lblResultMessage.Name = "lblResultMessage";
		lblResultMessage.Size = new global::System.Drawing.Size(380, 18);
		lblResultMessage.TabIndex = 2;
		lblResultMessage.Text = "今日も大切なデータを保護しました。";
		lblResultMessage.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		Label1.AutoSize = true;
		Label1.Location = new global::System.Drawing.Point(60, 138);
		Label1.Name = "Label1";
		Label1.Size = new global::System.Drawing.Size(63, 12);
		Label1.TabIndex = 3;
		Label1.Text = "開始時刻 ：";
		lblStartTime.AutoSize = true;
		lblStartTime.Location = new global::System.Drawing.Point(125, 138);
		lblStartTime.Name = "lblStartTime";
		lblStartTime.Size = new global::System.Drawing.Size(31, 12);
		lblStartTime.TabIndex = 4;
		lblStartTime.Text = "03:00";
		lblEndCaption.AutoSize = true;
		lblEndCaption.Location = new global::System.Drawing.Point(60, 166);
		lblEndCaption.Name = "lblEndCaption";
		lblEndCaption.Size = new global::System.Drawing.Size(63, 12);
		lblEndCaption.TabIndex = 5;
		lblEndCaption.Text = "終了時刻 ：";
		lblEndTime.AutoSize = true;
		lblEndTime.Location = new global::System.Drawing.Point(125, 166);
		lblEndTime.Name = "lblEndTime";
		lblEndTime.Size = new global::System.Drawing.Size(31, 12);
		lblEndTime.TabIndex = 6;
		lblEndTime.Text = "03:00";
		btnOpenLog.Location = new global::System.Drawing.Point(163, 246);
		btnOpenLog.Name = "btnOpenLog";
		btnOpenLog.Size = new global::System.Drawing.Size(75, 23);
		btnOpenLog.TabIndex = 7;
		btnOpenLog.Text = "ログを開く";
		btnOpenLog.UseVisualStyleBackColor = true;
		btnOpenLog.Visible = false;
		btnOK.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		btnOK.Location = new global::System.Drawing.Point(263, 246);
		btnOK.Name = "btnOK";
		btnOK.Size = new global::System.Drawing.Size(75, 23);
		btnOK.TabIndex = 8;
		btnOK.Text = "OK";
		btnOK.UseVisualStyleBackColor = true;
		lblElapsedCaption.AutoSize = true;
		lblElapsedCaption.Location = new global::System.Drawing.Point(60, 193);
		lblElapsedCaption.Name = "lblElapsedCaption";
		lblElapsedCaption.Size = new global::System.Drawing.Size(63, 12);
		lblElapsedCaption.TabIndex = 9;
		lblElapsedCaption.Text = "処理時間 ：";
		lblElapsedTime.AutoSize = true;
		lblElapsedTime.Location = new global::System.Drawing.Point(125, 193);
		lblElapsedTime.Name = "lblElapsedTime";
		lblElapsedTime.Size = new global::System.Drawing.Size(45, 12);
		lblElapsedTime.TabIndex = 10;
		lblElapsedTime.Text = "00:08:12";
		lblResultMessage2.Font = new global::System.Drawing.Font("MS UI Gothic", 9.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 128);
		lblResultMessage2.Location = new global::System.Drawing.Point(59, 88);
		lblResultMessage2.Name = "lblResultMessage2";
		lblResultMessage2.Size = new global::System.Drawing.Size(380, 18);
		lblResultMessage2.TabIndex = 11;
		lblResultMessage2.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		lblTrialRemaining.AutoSize = true;
		lblTrialRemaining.Location = new global::System.Drawing.Point(266, 213);
		lblTrialRemaining.Name = "lblTrialRemaining";
		lblTrialRemaining.Size = new global::System.Drawing.Size(176, 12);
		lblTrialRemaining.TabIndex = 12;
		lblTrialRemaining.Text = "無料試用期間は8月18日までです。";
		lblTrialRemaining.Visible = false;
		AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 12f);
		AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		ClientSize = new global::System.Drawing.Size(504, 281);
		Controls.Add(lblTrialRemaining);
		Controls.Add(lblResultMessage2);
		Controls.Add(lblElapsedTime);
		Controls.Add(lblElapsedCaption);
		Controls.Add(btnOK);
		Controls.Add(btnOpenLog);
		Controls.Add(lblEndTime);
		Controls.Add(lblEndCaption);
		Controls.Add(lblStartTime);
		Controls.Add(Label1);
		Controls.Add(lblResultMessage);
		Controls.Add(lblResultTitle);
		Controls.Add(lblStatusIcon);
		FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
		Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
		MaximizeBox = false;
		MinimizeBox = false;
		base.Name = "frmBackupResult";
		StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "BackupRobo - バックアップ結果";
		base.TopMost = true;
		ResumeLayout(false);
		PerformLayout();
	}
}
