using System.Threading;

namespace SecsGem.Core
{
    public class IdGenerator
    {
        private static int _transactionId;

        private static int _dataId;

        public static int GenerateTransactionId()
        {
            if (_transactionId >= 99999)
            {
                _transactionId = 0;
            }

            Interlocked.Increment(ref _transactionId);
            return _transactionId;
        }

        public static int GenerateDataId()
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
