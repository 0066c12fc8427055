using System.ComponentModel;

namespace SecsGem.Core
{
    /// <summary>
    /// Connection state of one client channel, in the order a session normally moves through:
    /// connect, select, then communicate.
    /// </summary>
    public enum ClientChannelState
    {
        /// <summary>
        /// Starting negotiation for an accepted session, SelectReq.
        /// </summary>
        [Description("Connected")]
        Connected,

        /// <summary>
        /// Session selected.
        /// </summary>
        [Description("Selected")]
        Selected,

        /// <summary>
        /// S1F13
        /// </summary>
        [Description("Communicating")]
        Communicating,

        /// <summary>
        /// Reached when the link drops. The Description text keeps this exact spelling, so any
        /// display or lookup keyed on it must match.
        /// </summary>
        [Description("DisConnected")]
        DisConnected
    }

    /// <summary>
    /// Communication state of the equipment link. The Description strings, not the member names,
    /// are the labels meant for display.
    /// </summary>
    public enum CommunicationState
    {
        [Description("Disabled")]
        Disabled,

        [Description("Enabled")]
        Enabled,

        [Description("Not Communicating")]
        EnabledNotCommunicating,

        [Description("Communicating")]
        EnabledCommunicating,

        /// <summary>
        /// Waiting for the reply to the equipment's own establish-communication request.
        /// </summary>
        [Description("Wait CRA")]
        WaitCRA,
         
        /// <summary>
        /// Waiting out a retry delay before the establish-communication request is sent again.
        /// </summary>
        [Description("Wait Delay")]
        WaitDelay,

        /// <summary>
        /// Waiting for the host to send its own establish-communication request.
        /// </summary>
        [Description("Wait CR From Host")]
        WaitCRFromHost
    }

    /// <summary>
    /// Format code specifies the data item’s physical representation and the number of bytes in the length specifier field. 
    /// A — ASCII
    /// BOOLEAN — Boolean
    /// B — Binary code
    /// F4 — Floating point (4 bytes)
    /// F8 — Floating point (8 bytes)
    /// I1 — Integer (1 byte)
    /// I2 — Integer (2 bytes)
    /// I4 — Integer (4 bytes)
    /// I8 — Integer (8 bytes)
    /// L — List
    /// J — JIS-8
    /// LOCALIZED_STRING — Local character set
    /// U1 — Unsigned integer (1 byte)
    /// U2 — Unsigned integer (2 bytes)
    /// U4 — Unsigned integer (4 bytes)
    /// U8 — Unsigned integer (8 bytes)
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// List format(Items are list)
        /// </summary>
        [Description("List")]
        List = 0,
        /// <summary>
        /// Binary 0 - 255 one byte
        /// </summary>
        [Description("Binary")]
        Binary = 8,
        /// <summary>
        /// Boolean
        /// </summary>
        [Description("Boolean")]
        Boolean = 9,
        /// <summary>
        /// Ascii 
        /// </summary>
        [Description("Ascii")]
        Ascii = 16,
        /// <summary>
        /// JIS8
        /// </summary>
        [Description("JIS8")]
        JIS8 = 17,
        /// <summary>
        /// LocalString
        /// </summary>
        [Description("LocalString")]
        LocalString = 18,
        /// <summary>
        /// I8
        /// </summary>
        [Description("I8")]
        I8 = 24,
        /// <summary>
        ///I1
        /// </summary>
        [Description("I1")]
        I1 = 25,
        /// <summary>
        /// I2
        /// </summary>
        [Description("I2")]
        I2 = 26,
        /// <summary>
        /// I4
        /// </summary>
        [Description("I4")]
        I4 = 28,

        /// <summary>
        /// F8
        /// </summary>
        [Description("F8")]
        F8 = 32,
        /// <summary>
        /// F4
        /// </summary>
        [Description("F4")]
        F4 = 36,
        /// <summary>
        /// U8
        /// </summary>
        [Description("U8")]
        U8 = 40,
        /// <summary>
        /// U1
        /// </summary>
        [Description("U1")]
        U1 = 41,
        /// <summary>
        /// U2
        /// </summary>
        [Description("U2")]
        U2 = 42,
        /// <summary>
        /// The numeric values are format codes, not a running index. For example U4 is 44, and I4
        /// is 28 rather than 27, so gaps are expected and the values must not be renumbered.
        /// </summary>
        [Description("U4")]
        U4 = 44
    }
}
