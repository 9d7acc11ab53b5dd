using System;

namespace Executors
{
    /// <summary>
    /// The pending result of one ICallable: Execute runs it; GetResult then gives the value or
    /// throws what the task threw.
    /// </summary>
    public class Future<T> : IFuture
    {
        private ICallable<T> callable;
        private T result;
        private Exception error;
        private bool done;

        public Future(ICallable<T> callable)
        {
            this.callable = callable;
        }

        public bool IsDone
        {
            get { return done; }
        }

        public void Execute()
        {
            try
            {
                result = callable.Call();
            }
            catch (Exception e)
            {
                error = e;
            }
            done = true;
        }

        public T GetResult()
        {
            if (error != null)
            {
                throw error;
            }
            return result;
        }
    }
}
