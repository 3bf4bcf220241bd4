using System;
using System.ComponentModel;

namespace PhotoCenter.Utils
   {
   /// <summary>
   /// Utilities used to start a BackgroundWorker from other places in the program.
   /// </summary>
   internal static class BackgroundWorkerExtensions
      {
      #region Background workers
				
		/// <summary>
		/// Executes the Action delegate through the background worker with a no-op completed action.
		/// </summary>
		/// <param name="action">The delegate to execute</param>
		/// <param name="param">Not used</param>
		public static void ExecuteInBackgroundWorker(Action action, object param)
			{
			// param is never read. With no RunWorkerCompleted handler, an exception thrown by
			// action is caught by the worker and never observed.
			BackgroundWorker thread = new BackgroundWorker
				{
				WorkerReportsProgress = false,
				WorkerSupportsCancellation = false
				};
			thread.DoWork += (sender, args) => action();
			thread.RunWorkerAsync();
			}

		/// <summary>
		/// Executes the Action delegate with the specified param value through the background worker with a
		/// no-op completed action. Callback should be a void return type complete operation, the action value will be passed through.
		/// </summary>
		/// <typeparam name="T">Param type to pass through.</typeparam>
		/// <param name="action">The delegate to execute</param>
		/// <param name="param">Param value to be passed to the delegate.</param>
		public static void ExecuteInBackgroundWorker<T>(Action<T> action, T param)
			{
			BackgroundWorker thread = new BackgroundWorker
				{
				WorkerReportsProgress = false,
				WorkerSupportsCancellation = false
				};
			// The lambda uses the captured param. The copy passed to RunWorkerAsync only reaches
			// DoWork's args.Argument, which is ignored.
			thread.DoWork += (sender, args) => action(param);
			thread.RunWorkerAsync(param);
			}

		/// <summary>
		/// Executes the Action delegate through the background worker, while executing the completion action on completion.
		/// </summary>
		/// <param name="action">The delegate to execute</param>
		/// <param name="finished">The delegate to execute on completion</param>
		public static void ExecuteInBackgroundWorker(Action action, Action finished)
			{
			BackgroundWorker thread = new BackgroundWorker
				{
				WorkerReportsProgress = false,
				WorkerSupportsCancellation = false
				};
				
			thread.DoWork += (sender, args) => action();
			// finished runs even when action threw, because args.Error is not inspected. It runs
			// on the starting thread when that thread has a synchronization context, such as a UI
			// thread.
			thread.RunWorkerCompleted += (sender, args) => finished();
			thread.RunWorkerAsync();				
			}

		/// <summary>
		/// Executes the Action delegate with the specified param value through the background worker (caller specifies return type for complete operation).
		/// Callback should be a void complete operation, the action and callback values will be passed though.
		/// Both should take the same param value type.
		/// </summary>
		/// <typeparam name="T">Param type to pass through.</typeparam>
		/// <param name="action">The delegate to execute. Should be a void</param>
		/// <param name="finished">The delegate to execute on completion. Left as void to implicitly create this delegate.</param>
		/// <param name="param">Param value to be passed to the delegates</param>
		public static void ExecuteInBackgroundWorker<T>(Action<T> action, Action<T> finished, T param)
			{
			BackgroundWorker thread = new BackgroundWorker
				{
				WorkerReportsProgress = false,
				WorkerSupportsCancellation = false
				};
			thread.DoWork += (sender, args) => action(param);
			// Same value as the work delegate. finished still runs after a failure in action,
			// since args.Error is ignored.
			thread.RunWorkerCompleted += (sender, args) => finished(param);
			thread.RunWorkerAsync(param);
			}
		#endregion
	    }
   }
