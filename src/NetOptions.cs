using System.Diagnostics;

namespace SecsGem.Core
{
    /// <summary>
    /// The timeouts are plain ints with no range check, so zero or negative values are stored as
    /// given. The T defaults are consistent with milliseconds.
    /// </summary>
    public class NetOptions
    {

        /// <summary>
        /// 超时 T3
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private int t3 = 5000;

        /// <summary>
        /// 超时 T3
        /// </summary>
        public int T3
        {
            get
            {
                return t3;
            }
            set
            {
                t3 = value;
            }
        }

        /// <summary>
        /// 超时 T5
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private int t5 = 5000;

        /// <summary>
        /// 超时 T5
        /// </summary>
        public int T5
        {
            get
            {
                return t5;
            }
            set
            {
                t5 = value;
            }
        }

        /// <summary>
        /// 超时 T6
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private int t6 = 3000;

        /// <summary>
        /// 超时 T6
        /// </summary>
        public int T6
        {
            get
            {
                return t6;
            }
            set
            {
                t6 = value;
            }
        }

        /// <summary>
        /// 超时 T7
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private int t7 = 2000;

        /// <summary>
        /// 超时 T7
        /// </summary>
        public int T7
        {
            get
            {
                return t7;
            }
            set
            {
                t7 = value;
            }
        }

        /// <summary>
        /// 超时 T8
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private int t8 = 10000;

        /// <summary>
        /// 超时 T8
        /// </summary>
        public int T8
        {
            get
            {
                return t8;
            }
            set
            {
                t8 = value;
            }
        }

        /// <summary>
        /// Ip Address 地址
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private string ipAddress = "";

        /// <summary>
        /// Ip Address 地址
        /// </summary>
        public string IpAddress
        {
            get
            {
                return ipAddress;
            }
            set
            {
                ipAddress = value;
            }
        }

        /// <summary>
        /// 端口 Port
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private int port = 5000;

        /// <summary>
        /// 端口 Port
        /// </summary>
        public int Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        /// <summary>
        /// 是否支持 Heart Check
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private bool supportHeartCheck = true;

        /// <summary>
        /// 是否支持 Heart Check
        /// </summary>
        public bool SupportHeartCheck
        {
            get
            {
                return supportHeartCheck;
            }
            set
            {
                supportHeartCheck = value;
            }
        }

        /// <summary>
        /// Heart Interval 频率
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private int heartInterval = 10;

        /// <summary>
        /// Heart Interval 频率
        /// </summary>
        public int HeartInterval
        {
            get
            {
                return heartInterval;
            }
            set
            {
                heartInterval = value;
            }
        }

        /// <summary>
        /// 是否支持 Valid Ip 限制
        /// </summary>
        public bool SupportValidIpRestrict = false;
         

        /// <summary>
        /// Valid Ips 地址
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private string validIps = "";

        /// <summary>
        /// Valid Ips 地址
        /// </summary>
        public string ValidIps
        {
            get
            {
                return validIps;
            }
            set
            {
                validIps = value;
            }
        }
         

        /// <summary>
        /// 是否支持 Unique Client
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private bool supportUniqueClient = true;

        /// <summary>
        /// 是否支持 Unique Client
        /// </summary>
        public bool SupportUniqueClient
        {
            get
            {
                return supportUniqueClient;
            }
            set
            {
                supportUniqueClient = value;
            }
        }
    }
}
