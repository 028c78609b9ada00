/*
 * Trial-mode behaviour, built once as a static singleton over Lic.Instance. MarkText decides once
 * per distinct string, at random, whether to pass it through AppendTrialNotice. GetTitle picks the
 * trial or the regular title, and StartReminders starts a LicenseMonitor that calls ShowReminder.
 * MarkText, GetTitle and StartReminders check the license status first, so with a Valid license,
 * texts and titles pass through unchanged and no reminders start.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Limilabs.FTP;
using Limilabs.FTP.Client;
using Limilabs.FTP.Licensing;
using Limilabs.PublicKeyChecker;

internal class TrialNotifier
{
	internal static string TrialTitle = StringDecryptor.Decrypt("T8nDrXxjcLrM7IcDVJF8i9YIhWV2x6TQdOCPmfmjKCg=");

	internal static string PurchaseLinkText = StringDecryptor.Decrypt("97pxRUyKhPCtQONAdAT9LhRyg481dQMCjgQacT0V4DvLjubDaCRNtkiO0OM0Sek3y9idWN4+u6pElZIkH34nXA==");

	internal static string TrialExpiredMessage = StringDecryptor.Decrypt("/of6kVxBd0jQ5KTqRjNAVs65L2SC4VqwdIb0+VUmHWTmEiKCPlcWmm3+1ShYOIG6");

	private readonly ILicenseManager licenseService;

	private readonly LicenseMonitor reminderScheduler;

	private static TrialNotifier instance;

	internal static TrialNotifier Instance
	{
		get
		{
			return TrialNotifier.instance;
		}
		private set
		{
			TrialNotifier.instance = value;
		}
	}

	static TrialNotifier()
	{
		// The static constructor runs before the type is first used, so Instance is already set
		// whenever it is read.
		TrialNotifier.Instance = new TrialNotifier(Lic.Instance);
	}

	private readonly Random random = new Random();

	private readonly Dictionary<string, bool> markedTexts = new Dictionary<string, bool>();

	private readonly object syncRoot = new object();

	public TrialNotifier(ILicenseManager service)
	{
		this.licenseService = service;
		this.reminderScheduler = new LicenseMonitor(this.licenseService, new Action<ILicenseManager>(this.ShowReminder));
	}

	private void ThrowIfOldTrial()
	{
		if (this.licenseService.IsOldTrial())
		{
			throw new Exception(TrialNotifier.TrialExpiredMessage);
		}
	}

	private bool IsLicensed()
	{
		return this.licenseService.GetLicenseStatus() == LicenseStatus.Valid;
	}

	public string GetTitle()
	{
		if (!this.IsLicensed())
		{
			return TrialNotifier.TrialTitle;
		}
		return StringDecryptor.Decrypt("5lplqebcWXONKAehE4qA0Q==");
	}

	private bool ShouldMark()
	{
		// Next(100) returns 0 to 99, and 25 of those values are below 25, so about one in four
		// distinct texts is marked.
		return this.random.Next(100) < 25;
	}

	public string MarkText(string value)
	{
		if (this.IsLicensed())
		{
			return value;
		}
		if (string.IsNullOrEmpty(value))
		{
			return value;
		}
		// The decision is cached per text, so a given value is treated the same way on every later
		// call. The key is checked again under the lock so that a second caller does not try to
		// add the same key.
		if (!this.markedTexts.ContainsKey(value))
		{
			lock (this.syncRoot)
			{
				if (!this.markedTexts.ContainsKey(value))
				{
					this.markedTexts.Add(value, this.ShouldMark());
				}
			}
		}
		if (!this.markedTexts[value])
		{
			return value;
		}
		return this.AppendTrialNotice(value);
	}

	internal string AppendTrialNotice(string value)
	{
		string text = FtpPath.GetFileName(value);
		// A value with no file-name part, or whose extension is null, comes back unchanged;
		// otherwise the result is rebuilt from its folder and file name.
		if (string.IsNullOrEmpty(text) || FtpPath.GetExtension(text) == null)
		{
			return value;
		}
		return FtpPath.GetFolder(value) + StringDecryptor.Decrypt("") + text;
	}

	internal void StartReminders()
	{
		if (!this.IsLicensed())
		{
			this.reminderScheduler.Start();
		}
	}

	private void ShowReminder(ILicenseManager service)
	{
		ILicenseManager reminderService = service;
		// Each reminder waits five minutes, then throws if the trial is old, and only then shows
		// the form. NoThrowReturn wraps only the dialog call.
		Thread.Sleep(TimeSpan.FromMinutes(5.0));
		this.ThrowIfOldTrial();
		ErrorHandling.NoThrowReturn<DialogResult>(new Func<DialogResult>(() => { return new LicenseReminderForm(reminderService).ShowDialog(); }));
	}
}
