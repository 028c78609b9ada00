/*
 * Windows Forms dialog for licensing that lets the user open a license file or follow a purchase
 * link. It implements IConfigurationLicensing so that a ConfigurationLicensingController, built
 * with the form and the license manager, can drive it. Clicks are passed to the controller, and
 * the controller calls back through ShowProcessName, ShowError, ShowInfo and Close to update or
 * dismiss the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Limilabs.FTP;
using Limilabs.FTP.Licensing;

internal class LicenseReminderForm : Form, IConfigurationLicensing
{
	private readonly ConfigurationLicensingController controller;

	private IContainer components;

	private LinkLabel purchaseLinkLabel;

	private Button cancelButton;

	private Button loadLicenseButton;

	private OpenFileDialog openLicenseDialog;

	public LicenseReminderForm(ILicenseManager service)
	{
		// The controller is created first, so it already exists when OnLoad and the wired event
		// handlers call into it.
		this.controller = new ConfigurationLicensingController(this, service);
		this.InitializeComponent();
        // The window icon comes from an embedded resource stream, and the using block disposes
        // that stream once the Icon has been built from it.
        using (Stream stream = ConventionProperties.GetEmbeddedFileStream(StringDecryptor.Decrypt("dhyihWJ+iqXREo2y9qHCtKzbIbrYofq69lASlgvfab0=")))
        {
            Icon = new Icon(stream);
        }
    }

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// This runs after base.OnLoad, so the caption set in InitializeComponent is already in
		// place when the controller asks for the process name to be appended.
		this.controller.ShowProcessName();
	}

	private void OnPurchaseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		this.controller.OpenTrialPageInBrowser(StringDecryptor.Decrypt("vI7ROeMX8AiEgAlF82uFExr4om9u8UZZTS9VQVljrOQ="));
	}

	private void OnLoadLicenseClick(object sender, EventArgs e)
	{
		this.openLicenseDialog.Filter = StringDecryptor.Decrypt("uhldS6f+emF0Nv8hSotNQeG5bzfay4wMu5NABHNklBwSp1sxWFuyO3cXjgUnhArv");
		// The chosen path reaches the controller only on an OK result; cancelling the file dialog
		// leaves the license as it was.
		if (this.openLicenseDialog.ShowDialog() == DialogResult.OK)
		{
			this.controller.UpdateLicense(this.openLicenseDialog.FileName);
		}
	}

	public void ShowProcessName(string processName)
	{
		// Appends to the current caption instead of replacing it, so each call adds another
		// suffix.
		this.Text = this.Text + StringDecryptor.Decrypt(" - ") + processName;
	}

	public void ShowError(string message)
	{
		MessageBox.Show(this, message, StringDecryptor.Decrypt("9yykQ23XAF3q9qFcx3h4rA=="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	public void ShowInfo(string message)
	{
		MessageBox.Show(this, message, StringDecryptor.Decrypt("JHITKe3lwDRQmT8S9PPUZA=="), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.purchaseLinkLabel = new LinkLabel();
		this.cancelButton = new Button();
		this.loadLicenseButton = new Button();
		this.openLicenseDialog = new OpenFileDialog();
		base.SuspendLayout();
		this.purchaseLinkLabel.AutoSize = true;
		this.purchaseLinkLabel.LinkArea = new LinkArea(35, 28);
		this.purchaseLinkLabel.Location = new Point(12, 27);
		this.purchaseLinkLabel.Name = StringDecryptor.Decrypt("kXwdcOaLEJvOLQ6wuOW6Cw==");
		this.purchaseLinkLabel.Size = new Size(311, 17);
		this.purchaseLinkLabel.TabIndex = 2;
		this.purchaseLinkLabel.TabStop = true;
		this.purchaseLinkLabel.Text = StringDecryptor.Decrypt("97pxRUyKhPCtQONAdAT9LhRyg481dQMCjgQacT0V4DvLjubDaCRNtkiO0OM0Sek3y9idWN4+u6pElZIkH34nXA==");
		this.purchaseLinkLabel.UseCompatibleTextRendering = true;
		this.purchaseLinkLabel.LinkClicked += this.OnPurchaseLinkClicked;
		this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Location = new Point(234, 67);
		this.cancelButton.Name = StringDecryptor.Decrypt("NyPiQqiorATX26DhqL3BMQ==");
		this.cancelButton.Size = new Size(140, 23);
		this.cancelButton.TabIndex = 0;
		this.cancelButton.Text = StringDecryptor.Decrypt("fSJGK0MkKIEqinpqOWcf4g==");
		this.cancelButton.UseVisualStyleBackColor = true;
		this.loadLicenseButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.loadLicenseButton.Location = new Point(88, 67);
		this.loadLicenseButton.Name = StringDecryptor.Decrypt("swh3V+G7caMGiFwmVCMYYQ==");
		this.loadLicenseButton.Size = new Size(140, 23);
		this.loadLicenseButton.TabIndex = 1;
		this.loadLicenseButton.Text = StringDecryptor.Decrypt("bYCoheOlsXPfnV2W/DwGsQ==");
		this.loadLicenseButton.UseVisualStyleBackColor = true;
		this.loadLicenseButton.Click += this.OnLoadLicenseClick;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(383, 102);
		base.Controls.Add(this.loadLicenseButton);
		base.Controls.Add(this.cancelButton);
		base.Controls.Add(this.purchaseLinkLabel);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.Name = StringDecryptor.Decrypt("JXXlysYcDUCynKaqwX0eiaxTMiW7yxiZATrAEwwNHaM=");
		base.StartPosition = FormStartPosition.CenterScreen;
		this.Text = StringDecryptor.Decrypt("5lplqebcWXONKAehE4qA0Q==");
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	/// <summary>
	/// Explicit interface implementation that maps the controller's Close request onto Form.Close.
	/// </summary>
	void IConfigurationLicensing.Close()
	{
		base.Close();
	}
}
