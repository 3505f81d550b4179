using System;
using System.Text;
using System.Windows.Forms;
using EvteRio.Utils;
using MSH2 = MSHelpCompiler;

namespace SandCastleHelpBuilder
{
	/// <summary>
	/// Captures help compiler errors and messages and reports them through
	/// the build progress callback.
	/// </summary>
	class HxCompError : MSH2.IHxCompError
	{
		public HxCompError(ProcessStepDelegate progressCallback)
		{
			this.ProgressCallback = progressCallback;
		}

		/// <summary>
		/// MSHelpCompiler reports error.
		/// </summary>
		public bool IsFailed { get; private set; }
		/// <summary>
		/// the error message to show when MSHelpCompiler has reported error.
		/// </summary>
		public string ErrorMessage { get; private set; }

		/// <summary>
		/// Build progress report callback function.
		/// </summary>
		public ProcessStepDelegate ProgressCallback { get; private set; }

		/// <summary>
		/// Handler for IHxCompError.QueryStatus().
		/// Called by the help compiler to determine if it should continue.
		/// We ask it to cancel once a fatal error has been reported.
		/// </summary>
		MSH2.HxCompStatus MSH2.IHxCompError.QueryStatus()
		{
			// IsFailed is never reset, so once set, every later query asks the compiler to cancel
			// for the life of this instance.
			if(this.IsFailed)
				return MSH2.HxCompStatus.HxCompStatus_Cancel;
			return MSH2.HxCompStatus.HxCompStatus_Continue;
		}

		/// <summary>
		/// Handler for IHxCompError.ReportError().
		/// Called by the help compiler to report recoverable/non-recoverable errors.
		/// We pass the error to the progress callback and mark the build as
		/// failed when a fatal error occurs.
		/// </summary>
		void MSH2.IHxCompError.ReportError(string taskItemString, string fileName, int lineNum, int charNum, MSH2.HxCompErrorSeverity severity, string descriptionString)
		{
			// Each field goes on its own tab-indented line, so one report becomes a multi-line
			// block.
			var message = new StringBuilder("HxComp error\n");

			message.AppendFormat("\tTaskItemString={0}\n", taskItemString);
			message.AppendFormat("\tFilename={0}\n", fileName);
			message.AppendFormat("\tLineNum={0}\n", lineNum);
			message.AppendFormat("\tCharNum={0}\n", charNum);
			message.AppendFormat("\tSeverity={0}\n", severity);
			message.AppendFormat("\tDescriptionString={0}\n", descriptionString);

			// The callback is optional; with null, errors are still tracked through IsFailed and
			// ErrorMessage but nothing is reported.
			if(this.ProgressCallback != null)
				this.ProgressCallback(message.ToString(), true);

			// Only fatal severity sets IsFailed, so warnings and recoverable errors are reported
			// but never cancel the build; QueryStatus returns Cancel on its next call.
			if(severity == MSH2.HxCompErrorSeverity.HxCompErrorSeverity_Fatal)
			{
				this.IsFailed = true;
				// A later fatal error overwrites this, so ErrorMessage holds the most recent fatal
				// description, not the first.
				this.ErrorMessage = descriptionString;
			}
		}

		/// <summary>
		/// Handler for IHxCompError.ReportMessage().
		/// Called by the help compiler to display status messages.  Only fatal
		/// messages are reported, and they mark the build as failed.
		/// </summary>
		void MSH2.IHxCompError.ReportMessage(MSH2.HxCompErrorSeverity severity, string descriptionString)
		{
			// Non-fatal status messages are dropped entirely; they never reach the progress
			// callback.
			if(severity == MSH2.HxCompErrorSeverity.HxCompErrorSeverity_Fatal)
			{
				string message = String.Format("{0}: {1}", severity, descriptionString);

				if(this.ProgressCallback != null)
					this.ProgressCallback(message.ToString(), true);

				this.IsFailed = true;
				this.ErrorMessage = descriptionString;
			}
		}
	}
}
