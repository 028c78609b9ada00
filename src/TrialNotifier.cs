using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

internal class TrialNotifier
{
	internal static string TrialTitle = _____0._0("T8nDrXxjcLrM7IcDVJF8i9YIhWV2x6TQdOCPmfmjKCg=");

	internal static string PurchaseLinkText = _____0._0("97pxRUyKhPCtQONAdAT9LhRyg481dQMCjgQacT0V4DvLjubDaCRNtkiO0OM0Sek3y9idWN4+u6pElZIkH34nXA==");

	internal static string TrialExpiredMessage = _____0._0("/of6kVxBd0jQ5KTqRjNAVs65L2SC4VqwdIb0+VUmHWTmEiKCPlcWmm3+1ShYOIG6");

	private readonly __0____ licenseService;

	private readonly __0_0_0 reminderScheduler;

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
		TrialNotifier.Instance = new TrialNotifier(___0_0_.____0);
	}

	private readonly Random random = new Random();

	private readonly Dictionary<string, bool> markedTexts = new Dictionary<string, bool>();

	private readonly object syncRoot = new object();

	public TrialNotifier(__0____ service)
	{
		this.licenseService = service;
		this.reminderScheduler = new __0_0_0(this.licenseService, new Action<__0____>(this.ShowReminder));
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
		return this.licenseService.GetLicenseStatus() == ___0000.____;
	}

	public string GetTitle()
	{
		if (!this.IsLicensed())
		{
			return TrialNotifier.TrialTitle;
		}
		return _____0._0("5lplqebcWXONKAehE4qA0Q==");
	}

	private bool ShouldMark()
	{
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
		string text = ___000_0.____(value);
		if (string.IsNullOrEmpty(text) || ___000_0.__000(text) == null)
		{
			return value;
		}
		return ___000_0.__00_(value) + _____0._0("") + text;
	}

	internal void StartReminders()
	{
		if (!this.IsLicensed())
		{
			this.reminderScheduler._0();
		}
	}

	private void ShowReminder(__0____ service)
	{
		__0____ reminderService = service;
		Thread.Sleep(TimeSpan.FromMinutes(5.0));
		this.ThrowIfOldTrial();
		__00_00_.__0<DialogResult>(new Func<DialogResult>(() => { return new LicenseReminderForm(reminderService).ShowDialog(); }));
	}
}
