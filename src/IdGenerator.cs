using System.Threading;

namespace SecsGem.Core
{
    /// <summary>
    /// Ids run from 1 to 99999 and are shared by all callers in the process; transaction and data
    /// ids are counted separately but share one lock.
    /// </summary>
    public class IdGenerator
    {
        private static int _transactionId;

        private static int _dataId;

        /// <summary>
        /// The wrap check, the increment and the read are one step, so two threads never get the
        /// same id.
        /// </summary>
        private static readonly object _lock = new object();

        public static int GenerateTransactionId()
        {
            lock (_lock)
            {
                // After 99999 the counter resets to 0, so the next id is 1 and 0 is never
                // returned.
                if (_transactionId >= 99999)
                {
                    _transactionId = 0;
                }

                Interlocked.Increment(ref _transactionId);
                return _transactionId;
            }
        }

        public static int GenerateDataId()
        {
            lock (_lock)
            {
                if (_dataId >= 99999)
                {
                    _dataId = 0;
                }

                Interlocked.Increment(ref _dataId);
                return _dataId;
            }
        }
    }
}
