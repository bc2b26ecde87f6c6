/*
 * Formats CPU usage and free physical memory as status text through one instance, created when the
 * type is initialised and returned by GetInstance. The CPU reading comes from a total processor
 * time counter on the local machine. Each method reuses its own private StringBuilder on every
 * call.
 */
using System;
using System.Diagnostics;
using System.Text;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// PC資源を監視するサービスです。
	/// </summary>
	public class PerformanceService
	{
		private const  long SIZE_MB= 1048576;
		private const string FORMAT_ZERO = "f0";
		private const string FORMAT_ONE = "f1";
		private const string PERCENT = "%";
		private const string MB = "MB";
		private PerformanceCounter _performanceCounter = new PerformanceCounter();
		private bool _isError = false;
		private StringBuilder _sbCpu = new StringBuilder(10);
		private StringBuilder _sbMemory = new StringBuilder(30);
		private static PerformanceService _instance = new PerformanceService();

		private PerformanceService()
		{
			this._performanceCounter.MachineName = ".";
			this._performanceCounter.CategoryName = "Processor";
			this._performanceCounter.CounterName = "% Processor Time";
			this._performanceCounter.InstanceName = "_Total";
		}

		public static PerformanceService GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// CPU使用率を取得します。
		/// </summary>
		/// <returns>CPU使用率</returns>
		public string GetAvailableCPU()
		{
			try
			{
				// Once any read has failed, _isError stays set and later calls return an empty
				// string without touching the counter.
				if (_isError)
					return string.Empty;

				float f = this._performanceCounter.NextValue();
				if (_sbCpu.Length > 0)
					_sbCpu.Remove(0, _sbCpu.Length);

				_sbCpu.Append("CPU使用率:");
				// Formatted with no decimals, so 12.6 becomes "13%".
				_sbCpu.Append(f.ToString(FORMAT_ZERO));
				_sbCpu.Append(PERCENT);
				return _sbCpu.ToString();
			}
			catch (Exception)
			{
				_isError = true;
				// On the first failure the status bar's fifth panel is narrowed to 20, as the CPU
				// text stays empty from then on.
				FileController.GetInstance().MainForm.statusBar.Panels[4].Width = 20;
				return string.Empty;
			}
		}

		/// <summary>
		/// 空き物理メモリ数を取得します。
		/// </summary>
		///<returns>空き物理メモリ数</returns>
		public string GetAvailableMemory()
		{
			long value = Win32.GetAvailPhysicalMemorySize();
			// Bytes are divided by 1048576 and shown to one decimal, so 536870912 bytes gives
			// "512.0MB".
			double doubleValue = value / (double)SIZE_MB;

			if (this._sbMemory.Length > 0)
				this._sbMemory.Remove(0, this._sbMemory.Length);

			this._sbMemory.Append("空きメモリ：");
			this._sbMemory.Append(doubleValue.ToString(FORMAT_ONE));
			this._sbMemory.Append(MB);
			return this._sbMemory.ToString();
		}
		
	}
}
