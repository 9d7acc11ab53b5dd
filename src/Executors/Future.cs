using System;
using System.Runtime.ExceptionServices;

namespace Executors
{
	/// <summary>
	/// The pending result of one ICallable: an executor runs it through Execute (or drops it through
	/// Cancel); GetResult then gives the value or rethrows what the task threw.
	/// </summary>
	public class Future<T> : IFuture, IWorkItem {

		private readonly object sync = new object();
		private ICallable<T> callable;
		private T result;
		private ExceptionDispatchInfo error;
		private string cancelReason;
		private bool done;

		public Future(ICallable<T> callable) {
			this.callable = callable;
		}

		public bool IsDone {
			get { lock (sync) { return done; } }
		}

		public void Execute() {
			lock (sync) {
				if (done) {
					return;
				}
			}
			T value = default(T);
			ExceptionDispatchInfo caught = null;
			try {
				value = callable.Call();
			} catch (Exception e) {
				caught = ExceptionDispatchInfo.Capture(e);
			}
			lock (sync) {
				if (!done) {
					result = value;
					error = caught;
					done = true;
				}
			}
		}

		public void Cancel(string reason) {
			lock (sync) {
				if (!done) {
					cancelReason = reason ?? "no reason given";
					done = true;
				}
			}
		}

		public T GetResult() {
			lock (sync) {
				if (!done) {
					throw new InvalidOperationException("The task has not run yet.");
				}
				if (cancelReason != null) {
					throw new InvalidOperationException("The task was cancelled: " + cancelReason);
				}
			}
			if (error != null) {
				error.Throw();
			}
			return result;
		}
	}
}
