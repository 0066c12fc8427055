namespace SecsGem.Core.HSMS.Stream.Entity
{
    /// <summary>
    /// One queued outgoing message and how often it has been retried.
    /// </summary>
    public class DataQueueEntity
    {
        private SecsMessage _secsMessage;

        private int _retryCount;

        public void SetSecsMessage(SecsMessage secsMessage)
        {
            _secsMessage = secsMessage;
        }

        public SecsMessage GetSecsMessage()
        {
            return _secsMessage;
        }

        public int GetRetryCount()
        {
            return _retryCount;
        }

        public void SetRetryCount(int retryCount)
        {
            _retryCount = retryCount;
        }
    }
}
