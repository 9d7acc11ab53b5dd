using System.Collections;
using System.Threading;

namespace Executors
{
    // Summary:
    //     A mechanism that can compute a result value or throw an exception.
    public interface ICallable<T>
    {
        /// <summary>Compute a result, or throw an exception if unable to do so</summary>
        T Call();
    }

    // Summary:
    //     Thread Pool / Work Queue interface
    public interface IExecutor
    {
        // Summary:
        //     Submits a Callable task for execution
        Future<T> Submit<T>(ICallable<T> callable);

        bool IsShutdown();


        // Summary:
        //     Shutdown this executor instance. All queued Work Items will be cancelled, and all
        //     Threads in the pool will be gently asked to wrap up their affairs.
		//
        // Remarks:
        //     Once shut down, an Executor is not restartable.
        void Shutdown();
        /// <summary>
        /// Number of items waiting to run, not those in progress.
        /// </summary>
        int GetQueueSize();
    }

    // Summary:
    //     Future allows the result of an asynchronous operation to be retrieved
    public interface IFuture
    {
        bool IsDone { get; }
    }

    internal interface IWorkItem
    {
        void Execute();
        /// <summary>
        /// The reason describes why the item was dropped, such as an executor shutting down.
        /// </summary>
        void Cancel(string reason);
    }

    public enum ShutdownMode
    {
        /// <summary>
        /// FinishAll lets queued tasks run; CancelQueuedTasks drops them, as Shutdown does.
        /// </summary>
        FinishAll,
        CancelQueuedTasks
    }
}
