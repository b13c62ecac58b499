/*
 * Runs a step-by-step wizard that finds a nearby device, connects to it and sends it settings. Two
 * timers share the work. A one-shot System.Threading.Timer, re-armed about every 100 ms, calls
 * BackgroundWorker on a pool thread. BackgroundWorker advances the _actualState state machine:
 * firmware download, connect, read info and config page, send settings, factory reset, reboot,
 * disconnect. A WinForms timer calls UpdateUI on the UI thread, which swaps the page control in
 * the panel whenever _actualPage changes and refreshes it on every tick. Page event handlers only
 * set _actualPage, _actualState and _sendData, and the two timers act on those shared fields
 * later. The constructor enables a firewall rule and FormClosing disables it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HouseBaseData.Log;

namespace CelloSimulator.SimpleConfigurationWindows
{
	public class MainFormSimpleConfig : Form
	{

		/// <summary>
		/// Picks the prefix AddLineToLogger puts in front of a line: "[event] " or "[error] ".
		/// </summary>
		public enum LogMessage
		{
			Event,
			Error
		}

		/// <summary>
		/// Groups of settings that the SendConfigToCello step sends. The selection page can set
		/// both groups: WlanCloudLocalSettings gives 1 | 2 = 3, which leads through the WLAN/cloud
		/// page and then a config page.
		/// </summary>
		[Flags]
		private enum SendData : uint
		{

			None = 0,
			WlanCloud = 1 << 0,
			LocalSettings = 1 << 1
		}

		/// <summary>
		/// Page that UpdateUI shows in the panel. None is the default value of _oldPage, so it
		/// differs from the starting StartPage and the first UI tick loads the start page.
		/// </summary>
		private enum ActualPage
		{
			None = 0,
			StartPage = 1,
			SelectionPage = 2,
			WlanCloudPage = 3,
			ConfigPage = 4,
			ConfigQuicklyPage = 5,
			FirmwareUpdatePage = 6,
			EndPage = 7
		}

		/// <summary>
		/// Steps of BackgroundWorker, and each call runs at most one step. A step that fails jumps
		/// to Wait without changing _actualState, so the same step runs again on the next tick.
		/// </summary>
		private enum ActualState
		{
			Wait = 0,
			GetFirmwareFromCloud = 1,
			GetAllFirmwareFromCloud = 2,
			Connect = 3,
			GetInfo = 4,
			GetConfigPage = 5,
			HasAllInfo = 6,
			SendConfigToCello = 7,
			SendConfigToCelloEnd = 8,
			FactoryReset = 9,
			Reboot = 10
		}

		/// <summary>
		/// Toggled by the start page's debug event, by Ctrl+Shift+D and by three clicks on the
		/// touch label. It controls whether the debug text box is visible and whether
		/// AddLineToLogger writes anything.
		/// </summary>
		public bool DoDebug;
		/// <summary>
		/// Created on the first line logged while DoDebug is true and stays null until then, which
		/// is why FormClosing flushes it with ?.
		/// </summary>
		private LogWriter _logger = null;

		/// <summary>
		/// Touch Mode Counter
		/// </summary>
		private int _debugTouchModeCounter;
		/// <summary>
		/// Written with backslashes; AddLineToLogger converts them before the LogWriter is created.
		/// </summary>
		private string _logPath = @"C:\altaVio\CelloKonfigurator\Log\";
		private string _logName = "CelloKonfigurator_log";
		/// <summary>
		/// Touch Mode Befehlssequenz-Watch
		/// </summary>
		private Stopwatch _debugTouchModeWatch = new Stopwatch();

		public CelloConfigurator CelloConfigurator;
		/// <summary>
		/// Set in the Connect step when a connection succeeds. It is cleared when the device list
		/// is empty or after SendConfigToCelloEnd. The steps after Connect expect it to be set.
		/// </summary>
		public CelloConfigDevice ActualConnectedCello;

		private const int _workTimerIntervalInMs = 100;
		/// <summary>
		/// One-shot timer (period -1), so a run never overlaps the previous one; WorkTimerCallback
		/// re-arms it.
		/// </summary>
		private readonly System.Threading.Timer _workTimer;

		private StartPage _startPage;
		private SelectionPage _selectionPage;
		private WlanCloudConfigPage _wlanCloudConfigPage;
		private ConfigPage _configPage;
		private ConfigPageQuickly _configPageQuickly;
		/// <summary>
		/// Remembers which of the two config pages the user last chose. Selection and WLAN "Next"
		/// route to that page.
		/// </summary>
		private bool _quicklyConfig;
		private FirmwareUpdatePage _firmwareUpdatePage;
		private EndPage _endPage;

		private ActualPage _actualPage = ActualPage.StartPage;
		private ActualPage _oldPage;

		/// <summary>
		/// Starts in GetFirmwareFromCloud, so the first worker run downloads firmware before any
		/// device is searched for.
		/// </summary>
		private ActualState _actualState = ActualState.GetFirmwareFromCloud;

		private SendData _sendData = SendData.None;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer updateUITimer;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.TextBox textBoxDoDebug;
		private System.Windows.Forms.Label labelDebugLog;
		private System.Windows.Forms.Label labelTouchDebugMode;

		/// <summary>
		/// InitializeComponent must run first so labelTouchDebugMode exists. DoDebug is still false
		/// here, so the firewall log lines below write nothing.
		/// </summary>
		public MainFormSimpleConfig()
		{
			this.InitializeComponent();
			this.CelloConfigurator = new CelloConfigurator();
			this.CelloConfigurator.ErrorMessage += this.CelloConfiguratorOnErrorMessage;
			this.CelloConfigurator.EventMessage += this.CelloConfiguratorOnEventMessage;

			this.labelTouchDebugMode.Text = "";

			try
			{
				if (CelloConfigFirewallHelper.EnableDnsBlockFirewallRule())
					this.AddLineToLogger("[EnableDnsBlockFirewallRule] enabled",LogMessage.Event);
				else
					this.AddLineToLogger("[EnableDnsBlockFirewallRule] not enabled", LogMessage.Error);
			}
			catch (Exception e)
			{
				this.AddLineToLogger("[EnableDnsBlockFirewallRule]" + e, LogMessage.Error);
			}

			this._startPage = new StartPage(this);
			this._startPage.DebugEvent += this.StartPageOnDebugEvent;
			this._startPage.FirmwareDownloadEvent += this.StartPageOnFirmwareDownloadEvent;
			this._selectionPage = new SelectionPage(this);
			this._selectionPage.SelectionEvent += this.SelectionPageOnSelectionEvent;
			this._wlanCloudConfigPage = new WlanCloudConfigPage(this);
		    this._wlanCloudConfigPage.NextEvent += this.WlanCloudConfigPageOnNextEvent;
		    this._wlanCloudConfigPage.CancelEvent += this.WlanCloudConfigPageOnCancelEvent;
		    this._wlanCloudConfigPage.BackEvent += this.WlanCloudConfigPageOnBackEvent;
		    this._configPage = new ConfigPage(this);
			this._configPage.NextEvent += this.ConfigPageOnNextEvent;
			this._configPage.CancelEvent += this.ConfigPageOnCancelEvent;
			this._configPage.BackEvent += this.ConfigPageOnBackEvent;
			this._configPage.QuicklyConfigEvent += this.ConfigPageOnQuicklyConfigEvent;
			// The quick page gets the full config page and shares its Next, Cancel and Back
			// handlers, so both pages lead to the same transitions.
			this._configPageQuickly = new ConfigPageQuickly(this, _configPage);
			this._configPageQuickly.NextEvent += this.ConfigPageOnNextEvent;
			this._configPageQuickly.CancelEvent += this.ConfigPageOnCancelEvent;
			this._configPageQuickly.BackEvent += this.ConfigPageOnBackEvent;
			this._configPageQuickly.ConfigEvent += this.ConfigPageQuicklyOnConfigEvent;
			this._firmwareUpdatePage = new FirmwareUpdatePage(this);
			this._firmwareUpdatePage.NextEvent += this.FirmwareUpdatePageOnNextEvent;
			this._firmwareUpdatePage.CancelEvent += this.FirmwareUpdatePageOnCancelEvent;
			this._firmwareUpdatePage.BackEvent += this.FirmwareUpdatePageOnBackEvent;
			this._endPage = new EndPage(this);
	    
			// First run 100 ms from now, once all pages and handlers exist; the period -1 means no
			// repeat until the callback calls Change.
			this._workTimer = new System.Threading.Timer(this.WorkTimerCallback, null, _workTimerIntervalInMs, -1);
		}

	    /// <summary>
	    /// Leaves the device WLAN, removes the firewall rule, flushes the log and unhooks the page
	    /// handlers. Disconnect errors are swallowed so closing goes on.
	    /// </summary>
	    private void MainFormSimpleConfig_FormClosing(object sender, FormClosingEventArgs e)
	    {
		    if (this.ActualConnectedCello != null)
		    {
			    try
			    {
				    this.CelloConfigurator.DisconnectWlan(this.ActualConnectedCello.WlanIface.InterfaceName);
			    }
			    catch
			    {
				    // ignored
			    }
	
			    // Blocks the UI thread for two seconds after the disconnect, before the firewall
			    // rule is touched.
			    Thread.Sleep(2000);
		    }

		    try
		    {
			    if (CelloConfigFirewallHelper.DisableDnsBlockFirewallRule())
				    this.AddLineToLogger("[DisableDnsBlockFirewallRule] disabled", LogMessage.Event);
			    else
				    this.AddLineToLogger("[DisableDnsBlockFirewallRule] not disabled", LogMessage.Error);
		    }
		    catch (Exception exception)
		    {
			    this.AddLineToLogger("[DisableDnsBlockFirewallRule]" + exception, LogMessage.Error);
		    }

		    this._logger?.FlushLog();
	
		    this.CelloConfigurator.ErrorMessage -= this.CelloConfiguratorOnErrorMessage;
		    this.CelloConfigurator.EventMessage -= this.CelloConfiguratorOnEventMessage;
		    this._wlanCloudConfigPage.NextEvent -= this.WlanCloudConfigPageOnNextEvent;
		    this._wlanCloudConfigPage.CancelEvent -= this.WlanCloudConfigPageOnCancelEvent;
		    this._wlanCloudConfigPage.BackEvent -= this.WlanCloudConfigPageOnBackEvent;
		    this._configPage.NextEvent -= this.ConfigPageOnNextEvent;
		    this._configPage.CancelEvent -= this.ConfigPageOnCancelEvent;
		    this._configPage.BackEvent -= this.ConfigPageOnBackEvent;
		    this._configPage.QuicklyConfigEvent -= this.ConfigPageOnQuicklyConfigEvent;
		    this._configPageQuickly.NextEvent -= this.ConfigPageOnNextEvent;
		    this._configPageQuickly.CancelEvent -= this.ConfigPageOnCancelEvent;
		    this._configPageQuickly.BackEvent -= this.ConfigPageOnBackEvent;
		    this._configPageQuickly.ConfigEvent -= this.ConfigPageQuicklyOnConfigEvent;
		    this._firmwareUpdatePage.NextEvent -= this.FirmwareUpdatePageOnNextEvent;
		    this._firmwareUpdatePage.CancelEvent -= this.FirmwareUpdatePageOnCancelEvent;
		    this._firmwareUpdatePage.BackEvent -= this.FirmwareUpdatePageOnBackEvent;
		    this._selectionPage.SelectionEvent -= this.SelectionPageOnSelectionEvent;
	    }

	    private void StartPageOnDebugEvent(object sender, EventArgs eventArgs)
		{
			this.DoDebug = !this.DoDebug;
		}

		private void CelloConfiguratorOnErrorMessage(object sender, CelloConfigurator.ExceptionEventArgs exceptionEventArgs)
		{
			this.AddLineToLogger("[" + sender + "] " + exceptionEventArgs,LogMessage.Error);
		}

		private void CelloConfiguratorOnEventMessage(object sender, string s)
		{
			this.AddLineToLogger("[" + sender + "] " + s);
		}

		/// <summary>
		/// The top check in BackgroundWorker skips the firmware states, so an empty device list
		/// does not override this request.
		/// </summary>
		private void StartPageOnFirmwareDownloadEvent(object sender, EventArgs eventArgs)
		{
			this._actualState = ActualState.GetAllFirmwareFromCloud;
		}


		/// <summary>
		/// Turns the user's choice into a page, a state, or both. FactoryReset and AbortNewStart
		/// change only the state; the worker then shows the end page. The two delete choices send
		/// at once, on the UI thread, and then jump to SendConfigToCelloEnd so the worker
		/// disconnects.
		/// </summary>
		private void SelectionPageOnSelectionEvent(object sender, SelectionPage.SelectionPageArgs selectionPageArgs)
		{
			switch (selectionPageArgs.Selection)
			{
			case SelectionPage.SelectionPageArgs.SelectionEnum.WlanCloudLocalSettings:
				this._sendData = SendData.WlanCloud | SendData.LocalSettings;
				this._actualPage=ActualPage.WlanCloudPage;
				break;
			case SelectionPage.SelectionPageArgs.SelectionEnum.WlanCloudSettings:
				this._sendData = SendData.WlanCloud;
				this._actualPage = ActualPage.WlanCloudPage;
				break;
			case SelectionPage.SelectionPageArgs.SelectionEnum.LocalSettings:
				this._sendData = SendData.LocalSettings;
				// Local settings alone skip the WLAN/cloud page.
				this._actualPage = this._quicklyConfig ? ActualPage.ConfigQuicklyPage : ActualPage.ConfigPage;
				break;
			case SelectionPage.SelectionPageArgs.SelectionEnum.FactoryReset:
				this._actualState = ActualState.FactoryReset;
				break;
			case SelectionPage.SelectionPageArgs.SelectionEnum.DeleteWlanSettings:
				this.CelloConfigurator.SendWlanConfigToCello("", "",true);
				this._actualPage = ActualPage.EndPage;
				this._actualState = ActualState.SendConfigToCelloEnd;
				break;
			case SelectionPage.SelectionPageArgs.SelectionEnum.DeleteCloudUserSettings:
				this.CelloConfigurator.SendCloudConfigToCello("", this.ActualConnectedCello.Description);
				this._actualPage = ActualPage.EndPage;
				this._actualState = ActualState.SendConfigToCelloEnd;
				break;
			case SelectionPage.SelectionPageArgs.SelectionEnum.FirmwareUpdate:
				this._actualPage = ActualPage.FirmwareUpdatePage;
				break;
			case SelectionPage.SelectionPageArgs.SelectionEnum.AbortNewStart:
				this._actualState = ActualState.Reboot;
				break;
			default:
				// Any SelectionEnum value not listed above throws.
				throw new ArgumentOutOfRangeException();
			}
		}

		private void WlanCloudConfigPageOnCancelEvent(object sender, EventArgs eventArgs)
		{
			this._actualState = ActualState.Reboot;
		}

		/// <summary>
		/// When local settings were chosen as well, continues to the config page last used;
		/// otherwise the worker sends right away.
		/// </summary>
		private void WlanCloudConfigPageOnNextEvent(object sender, EventArgs eventArgs)
		{
			if (_sendData.HasFlag(SendData.LocalSettings))
			{
				this._actualPage = _quicklyConfig ? ActualPage.ConfigQuicklyPage : ActualPage.ConfigPage;
			}
			else
			{
				this._actualState = ActualState.SendConfigToCello;
			}
		}

	    private void WlanCloudConfigPageOnBackEvent(object sender, EventArgs eventArgs)
	    {
		    this._actualPage = ActualPage.SelectionPage;
	    }

	    private void ConfigPageOnNextEvent(object sender, EventArgs eventArgs)
		{
			// Blocks the UI thread for half a second before the worker is told to send.
			Thread.Sleep(500);
			this._actualState = ActualState.SendConfigToCello;
		}

		private void ConfigPageOnCancelEvent(object sender, EventArgs eventArgs)
		{
			this._actualState = ActualState.Reboot;
		}

		private void ConfigPageOnBackEvent(object sender, EventArgs eventArgs)
		{
			// Back returns to the WLAN/cloud page only when that group was chosen; otherwise it
			// returns to the selection.
			this._actualPage = this._sendData.HasFlag(SendData.WlanCloud) ? ActualPage.WlanCloudPage : ActualPage.SelectionPage;
		}

		private void ConfigPageOnQuicklyConfigEvent(object sender, EventArgs eventArgs)
		{
			// The flag makes later visits open the quick page too, until
			// ConfigPageQuicklyOnConfigEvent switches back.
			this._actualPage = ActualPage.ConfigQuicklyPage;
			this._quicklyConfig = true;
		}

		private void ConfigPageQuicklyOnConfigEvent(object sender, EventArgs eventArgs)
		{
			this._actualPage = ActualPage.ConfigPage;
			this._quicklyConfig = false;
		}


		private void FirmwareUpdatePageOnCancelEvent(object sender, EventArgs eventArgs)
		{
			this._actualState = ActualState.Reboot;
		}

		private void FirmwareUpdatePageOnNextEvent(object sender, EventArgs eventArgs)
		{
			// Skips sending and rebooting: the worker only disconnects, deletes the profiles and
			// returns to the start page.
			this._actualState = ActualState.SendConfigToCelloEnd;
		}

		private void FirmwareUpdatePageOnBackEvent(object sender, EventArgs eventArgs)
		{
			this._actualPage = ActualPage.SelectionPage;
		}

		/// <summary>
		/// Catching here keeps an exception from escaping the Tick handler; the error is logged and
		/// the next tick tries again.
		/// </summary>
		private void updateUITimer_Tick(object sender, EventArgs e)
		{
			try
			{
				this.UpdateUI();
			}
			catch (Exception exception)
			{
				this.AddLineToLogger("[UI Worker]" + exception, LogMessage.Error);
			}
		}

		/// <summary>
		/// Swaps the panel content only when the page changed, then refreshes the current page, the
		/// debug box and the title on every tick.
		/// </summary>
		private void UpdateUI()
		{
			if (_actualPage != _oldPage)
			{
				_oldPage = _actualPage;
				// Clear only takes the old page out of the panel; the page objects are reused on
				// later visits.
				this.panel.Controls.Clear();
				switch (this._actualPage)
				{
				case ActualPage.StartPage:
					this._startPage.Anchor = AnchorStyles.None;
					this._startPage.AutoSize = false;
					this.panel.Controls.Add(this._startPage);
					this._startPage.ResizePictureBox();
					// Returning to the start page restarts the device search. Any state other than
					// GetFirmwareFromCloud, including GetAllFirmwareFromCloud, is replaced by
					// Connect.
					if (_actualState != ActualState.GetFirmwareFromCloud)
					{
						this._actualState = ActualState.Connect;
					}
					break;
				case ActualPage.SelectionPage:
					this._selectionPage.Anchor = AnchorStyles.Top;
					this._selectionPage.AutoSize = false;
					this.panel.Controls.Add(this._selectionPage);
					break;
				case ActualPage.WlanCloudPage:
					this._wlanCloudConfigPage.Reset();
					this._wlanCloudConfigPage.Anchor = AnchorStyles.None;
					this._wlanCloudConfigPage.AutoSize = false;
					this.panel.Controls.Add(this._wlanCloudConfigPage);
					break;
				case ActualPage.ConfigPage:
					this._configPage.Anchor = AnchorStyles.Top;
					this._configPage.AutoSize = false;
					this.panel.Controls.Add(this._configPage);
					this._configPage.ResizeWebBrowser();
					break;
				case ActualPage.ConfigQuicklyPage:
					this._configPageQuickly.Anchor = AnchorStyles.Top;
					this._configPageQuickly.AutoSize = false;
					this.panel.Controls.Add(this._configPageQuickly);
					this._configPageQuickly.Reset();
					break;
				case ActualPage.FirmwareUpdatePage:
					this._firmwareUpdatePage.Anchor = AnchorStyles.Top;
					this._firmwareUpdatePage.AutoSize = false;
					this.panel.Controls.Add(this._firmwareUpdatePage);
					// Start runs on every visit to the firmware page, not just the first.
					this._firmwareUpdatePage.Start();
					break;
				case ActualPage.EndPage:
					this._endPage.Anchor = AnchorStyles.None;
					this._endPage.AutoSize = false;
					this.panel.Controls.Add(this._endPage);
					break;
				default:
					throw new ArgumentOutOfRangeException();
				}
			}

			this.labelDebugLog.Visible = this.DoDebug;
			this.textBoxDoDebug.Visible = this.DoDebug;

			if (this.DoDebug)
			{
				this.textBoxDoDebug.Text = "Page: " + this._actualPage +
				                           Environment.NewLine + "State: " + this._actualState +
				                           Environment.NewLine + "AssemblyDirectory: " + CelloConfigurator.AssemblyDirectory +
				                           Environment.NewLine + "LogDirectory: " + this._logPath;
			}
			// Rebuilt on every tick from the app setting and the current firmware file name
			// without its extension; for example a path ending in "x.bin" shows "x".
			this.Text = "Cello Konfigurator " + System.Configuration.ConfigurationManager.AppSettings["CelloSimulatorVersion"] + " (Firmware " + Path.GetFileNameWithoutExtension(CelloConfigurator.GetCurrentFirmwarePath()) + ")";
			switch (this._actualPage)
			{
			case ActualPage.StartPage:
				this._startPage.UpdateUI();
				// The start page shows the download as running in either download state, and shows
				// no device found only while the worker is in Connect.
				this._startPage.FirmwareDownload = (this._actualState == ActualState.GetFirmwareFromCloud || this._actualState == ActualState.GetAllFirmwareFromCloud);
				this._startPage.CelloFound = !(this._actualState == ActualState.Connect);
				break;
			case ActualPage.SelectionPage:
				this._selectionPage.UpdateUI();
				// These pages also call LoadPageInWebBrowser, which acts only once for each time
				// the worker reaches HasAllInfo.
				this.LoadPageInWebBrowser();
				break;
			case ActualPage.WlanCloudPage:
				this._wlanCloudConfigPage.UpdateUI();
				this.LoadPageInWebBrowser();
				break;
			case ActualPage.ConfigPage:
				this._configPage.UpdateUI();
				this.LoadPageInWebBrowser();
				break;
			case ActualPage.ConfigQuicklyPage:
				this._configPageQuickly.UpdateUI();
				this.LoadPageInWebBrowser();
				break;
			case ActualPage.FirmwareUpdatePage:
				this._firmwareUpdatePage.UpdateUI();
				break;
			case ActualPage.EndPage:
				this._endPage.UpdateUI();
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Completes a handoff with the worker. The worker sets HasAllInfo after fetching the
		/// config page. This UI-thread call changes the state to Wait before loading the page, so
		/// the page loads once. The worker then idles until a page event sets a new state.
		/// </summary>
		private void LoadPageInWebBrowser()
		{
			if (this._actualState == ActualState.HasAllInfo)
			{
				this._actualState = ActualState.Wait;
				this._configPage.Reset();
				this._configPage.LoadPageInWebBrowser();
			}
		}


       
        /// <summary>
        /// TimerCallback wenn Timer die vorgegebenen Sekunden ablaufen hat
        /// </summary>
        /// <param name="state"></param>
        private void WorkTimerCallback(object state)
        {
	        // The run time is taken off the next delay so runs start about 100 ms apart. A run of
	        // 30 ms re-arms for 70 ms; a run of 250 ms gives a negative number, which Math.Max
	        // turns into 0 for an immediate run.
	        var stopwatch = new Stopwatch();
	        stopwatch.Start();
            try
            {
                this.BackgroundWorker();
		        // The return still passes through finally, so the timer is re-armed.
		        return;
            }
            catch (Exception exception)
            {
                // _actualState is not changed here, so the step that threw runs again next time.
                this.AddLineToLogger("[ERR][Background Worker]" + exception, LogMessage.Error);
            }
            finally
            {
                // This re-arms the one-shot timer after every run, including after an exception or
                // the early return, so the worker keeps running until the form is disposed; the
                // first run after that releases the timer.
                if (this.IsDisposed)
                    this._workTimer.Dispose();
                else
                    this._workTimer.Change(Math.Max(0, _workTimerIntervalInMs - stopwatch.ElapsedMilliseconds), -1);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and executes at most one state step per call.
        /// </summary>
        private void BackgroundWorker()
        {
			// Checked on every run. If the device list empties during any step after the firmware
			// download, the wizard goes back to the start page and searches again.
			if (this._actualState != ActualState.GetFirmwareFromCloud && this._actualState != ActualState.GetAllFirmwareFromCloud && this.CelloConfigurator.Cellos.IsEmpty)
	        {
		        this._actualPage = ActualPage.StartPage;
		        this._actualState = ActualState.Connect;
		        this.ActualConnectedCello = null;
			}

	        switch (this._actualState)
	        {
	        case ActualState.GetFirmwareFromCloud:
				// nur von der Produktiv-Cloud holen!
				if (CelloConfigurator.PingHost("1.1.1.1"))
				{
			        // An empty list skips the downloads. With no ping reply the whole download is
			        // skipped, and either way the state moves on to Connect so the wizard is not
			        // blocked.
			        var firmwareInfo = this.CelloConfigurator.GetFirmwareInfo(CelloConfigurator.URL_PRODUCTIVE_CLOUD);
			        if (firmwareInfo.Count > 0)
			        {
				        this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudCurrent, firmwareInfo);
				        this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudNewest, firmwareInfo);
					}
				}
				
				this._actualState = ActualState.Connect;
		        break;
	        // Same as the startup download, but it also fetches all versions and repeats the
	        // process for the test cloud's list.
	        case ActualState.GetAllFirmwareFromCloud:
				if (CelloConfigurator.PingHost("1.1.1.1"))
				{
					var firmwareInfo = this.CelloConfigurator.GetFirmwareInfo(CelloConfigurator.URL_PRODUCTIVE_CLOUD);
					if (firmwareInfo.Count > 0)
					{
						this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudCurrent, firmwareInfo);
						this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudNewest, firmwareInfo);
						this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudAll, firmwareInfo);
					}

					var firmwareInfo2 = this.CelloConfigurator.GetFirmwareInfo(CelloConfigurator.URL_TEST_CLOUD);
					if (firmwareInfo2.Count > 0)
					{
						this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.TestCloudCurrent, firmwareInfo2);
						this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.TestCloudNewest, firmwareInfo2);
						this.CelloConfigurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.TestCloudAll, firmwareInfo2);
					}
				}

				this._firmwareUpdatePage.ResetDebugFlag();
				this._actualState = ActualState.Connect;
		        break;
            // Tries devices from the most recently first seen, for example FirstSeen 9 before
            // FirstSeen 5. Devices already connected once are skipped. ToList enumerates a
            // snapshot while the shared collection may change.
            case ActualState.Connect:
		        //Priorität ist auf den neusten gefundenen Cello
		        foreach (var enumerateCello in this.CelloConfigurator.Cellos.OrderByDescending(cello => cello.Value.FirstSeen).ToList())
		        {
			        if (this.CelloConfigurator.IsOneOrMoreCelloReachable && enumerateCello.Value.WasAlreadyConnected == false && this.CelloConfigurator.ConnectToCello(enumerateCello.Value.Id))
			        {
				        this.ActualConnectedCello = enumerateCello.Value;
				        this._actualState = ActualState.GetInfo;
				        // This break leaves only the foreach loop; the goto below then ends the
				        // step, and GetInfo runs on the next call. When no connection succeeds,
				        // the state stays Connect and the search repeats.
				        break;
			        }
		        }
				// A switch section may not fall through, so jumping to Wait is how this step ends.
				goto case ActualState.Wait;
	        case ActualState.GetInfo:
				// On failure the state stays GetInfo and the read is retried; GetConfigPage below
				// works the same way.
				if (!this.CelloConfigurator.GetInfoFromCello(this.ActualConnectedCello, true))
					goto case ActualState.Wait;

		        this._actualState = ActualState.GetConfigPage;
		        break;
            case ActualState.GetConfigPage:
				if (!this.CelloConfigurator.GetConfigPageFromCello(this.ActualConnectedCello))
					goto case ActualState.Wait;

		        this._actualState = ActualState.HasAllInfo;
		        break;
	        case ActualState.HasAllInfo:
		        // The state is left at HasAllInfo on purpose; LoadPageInWebBrowser on the UI
		        // thread consumes it.
		        this._actualPage = ActualPage.SelectionPage;
		        break;
            case ActualState.SendConfigToCello:
				// Shows the end page before sending. Device settings are sent only when the config
				// page holds changed settings, and their result does not decide the next state.
				this._actualPage = ActualPage.EndPage;
				if (this._sendData.HasFlag(SendData.LocalSettings) && this._configPage.ChangedSettings.Count > 0)
				{
					this.CelloConfigurator.SendDeviceConfigToCello(this._configPage.ChangedSettings);
				}

				if (this._sendData.HasFlag(SendData.WlanCloud))
				{
					// Both calls must succeed. The || short-circuits, so a WLAN failure skips the
					// cloud call. On any failure the state stays SendConfigToCello, and the whole
					// step, including the device settings, runs again on the next call.
					if (!this.CelloConfigurator.SendWlanConfigToCello(this.CelloConfigurator.ApSSID, this.CelloConfigurator.ApPassword, false) ||
						!this.CelloConfigurator.SendCloudConfigToCello(this.CelloConfigurator.CloudUserName, this.CelloConfigurator.CloudDescription))
						goto case ActualState.Wait;
					this._actualState = ActualState.SendConfigToCelloEnd;
				}
				else
				{
					// Without WLAN/cloud data the device is rebooted; with it the step goes to
					// SendConfigToCelloEnd without a reboot.
					this._actualState = ActualState.Reboot;
				}

				break;
            case ActualState.FactoryReset:
				this._actualPage = ActualPage.EndPage;
				if (!this.CelloConfigurator.SendFactoryResetToCello())
					goto case ActualState.Wait;
				// A successful factory reset is followed by a reboot, then by the disconnect step.
				this._actualState = ActualState.Reboot;
				break;
			case ActualState.Reboot:
				this._actualPage = ActualPage.EndPage;
				if (!this.CelloConfigurator.SendRebootToCello())
					goto case ActualState.Wait;
				this._actualState = ActualState.SendConfigToCelloEnd;
				break;
			// Disconnects when a device is set, then deletes all profiles. If the delete fails,
			// both are retried on the next call; if it succeeds, the wizard returns to the start
			// page and searches again.
			case ActualState.SendConfigToCelloEnd:
				if (this.ActualConnectedCello != null)
					this.CelloConfigurator.DisconnectWlan(this.ActualConnectedCello.WlanIface.InterfaceName);
				if (!this.CelloConfigurator.DeleteAllCelloProfile())
					goto case ActualState.Wait;
				this._actualPage = ActualPage.StartPage;
				this._actualState = ActualState.Connect;
				this.ActualConnectedCello = null;
				break;
			// Does nothing; failed steps jump here so their state is kept for the next call.
			case ActualState.Wait:
				break;

	        default:
				throw new ArgumentOutOfRangeException();
	        }

        }

        private void MainFormSimpleConfig_KeyDown(object sender, KeyEventArgs e)
        {
            // Needs Control and Shift together with D; each press toggles debug mode.
            if (e.KeyData.HasFlag(Keys.Control) && e.KeyData.HasFlag(Keys.Shift) && e.KeyCode == Keys.D)
            {
	            this.DoDebug = !this.DoDebug;
            }
        }


        /// <summary>
        /// Called from both the UI thread and the worker thread. While DoDebug is false a line is
        /// dropped, not buffered. The LogWriter is created only once, on the first line logged
        /// while DoDebug is true.
        /// </summary>
        public void AddLineToLogger(string line, LogMessage logMessage = LogMessage.Event)
        {
			if (this.DoDebug== false)
				return;
			if (this._logger == null)
			{
				// The separators are made the platform's, so the folder and the file in it resolve alike
				// where backslashes are no separators (Mono).
				this._logger = new LogWriter(this._logPath.Replace('\\', Path.DirectorySeparatorChar), this._logName, true);
				this._logger.MaxLogAgeInS = 10;
			}

			if (this._logger != null)
			{
				switch (logMessage)
				{
					case LogMessage.Event:
						line = "[event] " + line;
						break;
					case LogMessage.Error:
						line = "[error] " + line;
						break;
					default:
						// Reached only for a value outside the enum, such as a cast number.
						throw new ArgumentOutOfRangeException("logMessage", logMessage, null);
				}

				this._logger.WriteToLog(line);
			}
		}
		
		/// <summary>
        /// Touchmodus auf dem LCD für Smartphones, damit kann man debug.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelTouchDebugMode_Click(object sender, EventArgs e)
        {
            //Dauer seit erstem Click
            if (this._debugTouchModeWatch.ElapsedMilliseconds > 3000)
            {
                //Zeitlimit überschritten, reset und von vorne
                this._debugTouchModeCounter = 0;
                this._debugTouchModeWatch.Reset();
            }
            //Erster Click, stoppe Zeit
            if (this._debugTouchModeCounter == 0)
            {
                this._debugTouchModeWatch.Start();
            }

            // The watch is not reset after a successful toggle. With clicks at 0, 1 and 2.5 s, the
            // third click toggles; a fourth click at 2.8 s still measures from the first click and
            // counts as click 1 of a new sequence.
            this._debugTouchModeCounter++;
            if (this._debugTouchModeCounter >= 3)
            {
                this._debugTouchModeCounter = 0;

	            this.DoDebug = !this.DoDebug;
            }
        }

		/// <summary>
		/// components holds updateUITimer because it was created with that container, so disposing
		/// the form stops the UI ticks; the worker timer is released by its own callback.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and sets their layout. It enables updateUITimer at its default
		/// interval and hooks Tick, FormClosing, KeyDown and the touch label click; labelDebugLog
		/// is added to the form, not to the panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormSimpleConfig));
			this.updateUITimer = new System.Windows.Forms.Timer(this.components);
			this.panel = new System.Windows.Forms.Panel();
			this.textBoxDoDebug = new System.Windows.Forms.TextBox();
			this.labelDebugLog = new System.Windows.Forms.Label();
			this.labelTouchDebugMode = new System.Windows.Forms.Label();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// updateUITimer
			// 
			this.updateUITimer.Enabled = true;
			this.updateUITimer.Tick += new System.EventHandler(this.updateUITimer_Tick);
			// 
			// panel
			// 
			this.panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
			this.panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.labelDebugLog);
			this.panel.Location = new System.Drawing.Point(12, 1);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(810, 910);
			this.panel.TabIndex = 0;
			// 
			// textBoxDoDebug
			// 
			this.textBoxDoDebug.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxDoDebug.BackColor = System.Drawing.Color.Black;
			this.textBoxDoDebug.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxDoDebug.ForeColor = System.Drawing.Color.White;
			this.textBoxDoDebug.Location = new System.Drawing.Point(1, 891);
			this.textBoxDoDebug.Multiline = true;
			this.textBoxDoDebug.Name = "textBoxDoDebug";
			this.textBoxDoDebug.ReadOnly = true;
			this.textBoxDoDebug.Size = new System.Drawing.Size(526, 70);
			this.textBoxDoDebug.TabIndex = 100;
			this.textBoxDoDebug.TabStop = false;
			this.textBoxDoDebug.Visible = false;
			// 
			// labelDebugLog
			// 
			this.labelDebugLog.AutoSize = true;
			this.labelDebugLog.Location = new System.Drawing.Point(0, 872);
			this.labelDebugLog.Name = "labelDebugLog";
			this.labelDebugLog.Size = new System.Drawing.Size(140, 15);
			this.labelDebugLog.TabIndex = 102;
			this.labelDebugLog.Text = "Debug und Logger ist aktiv";
			// 
			// labelTouchDebugMode
			// 
			this.labelTouchDebugMode.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.labelTouchDebugMode.Font = new System.Drawing.Font("Roboto", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelTouchDebugMode.Location = new System.Drawing.Point(634, 891);
			this.labelTouchDebugMode.Name = "labelTouchDebugMode";
			this.labelTouchDebugMode.Size = new System.Drawing.Size(188, 61);
			this.labelTouchDebugMode.TabIndex = 101;
			this.labelTouchDebugMode.Text = "labelTouchDebugMode";
			this.labelTouchDebugMode.Click += new System.EventHandler(this.labelTouchDebugMode_Click);
			// 
			// MainFormSimpleConfig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ClientSize = new System.Drawing.Size(834, 961);
			this.Controls.Add(this.labelTouchDebugMode);
			this.Controls.Add(this.textBoxDoDebug);
			this.Controls.Add(this.panel);
			this.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ForeColor = System.Drawing.Color.White;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "MainFormSimpleConfig";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Cello Konfigurator";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormSimpleConfig_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFormSimpleConfig_KeyDown);
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

    }
}
