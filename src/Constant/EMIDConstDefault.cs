namespace SecsGem.Core.Constant
{
    /// <summary>
    /// Defaults used when a module is not registered.
    /// </summary>
    public class EMIDConstDefault
    {
        public const string CLOCK_FULLTIME = FormatCode.TIME_FORMAT_16;
    }
}
