/*
 * Declares the enumerations the core shares for message direction, header kind, session message
 * type, variable kind, control state, alarm level, log category and validation result. Members
 * with explicit numbers keep those numbers when cast to or from integers, and the others count up
 * from zero. The byte-backed types each fit one byte. Most members carry a Description attribute
 * whose text can be read through reflection in place of the member name.
 */
using System.ComponentModel;

namespace SecsGem.Core.EnumData
{
    /// <summary>
    /// No values are assigned, so HostToEquipment is 0 and is the default.
    /// </summary>
    public enum MessageDirection
    {
        HostToEquipment,
        EuipmentToHost
    }
    /// <summary>
    /// Byte-backed, so a single received byte can be cast straight to this type. Values 0 through 7
    /// are consecutive.
    /// </summary>
    public enum SType : byte
    {
        /// <summary>
        /// Data message
        /// </summary>
        [Description("DataMessage")]
        DataMessage = 0,
        /// <summary>
        /// Select request
        /// </summary>
        [Description("Select Request")]
        SelectRequest = 1,
        /// <summary>
        /// Select response
        /// </summary>
        [Description("Select Response")]
        SelectResponse = 2,
        /// <summary>
        /// Deselect request
        /// </summary>
        [Description("Deselect Request")]
        DeselectRequest = 3,
        /// <summary>
        /// Deselect response
        /// </summary>
        [Description("Deselect Response")]
        DeselectResponse = 4,
        /// <summary>
        /// Link test request
        /// </summary>
        [Description("Link Test Request")]
        LinkTestRequest = 5,
        /// <summary>
        /// Link test response
        /// </summary>
        [Description("Link Test Response")]
        LinkTestResponse = 6,
        /// <summary>
        /// Reject Request
        /// </summary>
        [Description("Reject Request")]
        RejectRequest = 7,
        /// <summary>
        /// This member is 9, so no member has the value 8; casting 8 gives an unnamed value for
        /// which Enum.IsDefined returns false.
        /// </summary>
        [Description("SeperateRequest")]
        SeperateRequest = 9
    }

    /// <summary>
    /// Byte-backed with two members, 0 and 1; any other byte casts to an unnamed value.
    /// </summary>
    public enum ReportVariableType : byte
    {
        /// <summary>
        /// Status Variable(SV)
        /// </summary>
        [Description("StatusVariable")]
        StatusVariable = 0,
        /// <summary>
        /// data Variable(DV)
        /// </summary>
        [Description("DataVariable")]
        DataVariable = 1
    }

    /// <summary>
    /// Unknown is first and so is 0, which makes it the value of an uninitialised field of this
    /// type.
    /// </summary>
    public enum ControlState
    {
        [Description("Unknown")]
        Unknown,
        [Description("EquipmentOffline")]
        EquipmentOffline,
        [Description("AttemptOnline")]
        AttemptOnline,
        [Description("HostOffline")]
        HostOffline,
        [Description("OnlineLocal")]
        OnlineLocal,
        [Description("OnlineRemote")]
        OnlineRemote
    }

    /// <summary>
    /// Hsms is 0 and is the default; Serial is 1.
    /// </summary>
    public enum HeaderType
    {
        Hsms,

        Serial
    }

    /// <summary>
    /// Byte-backed, with consecutive values 0 through 9 and None at zero, so an unset alarm level
    /// reads as None.
    /// </summary>
    public enum AlarmLevel : byte
    {
        [Description("None")]
        None = 0,
        [Description("Personal Safety")]
        PersonalSafety = 1,
        [Description("Equipment Safety")]
        EquipmentSafety = 2,
        [Description("Parameter Control Warning")]
        ParameterControlWarning = 3,
        [Description("Parameter Control Error")]
        ParameterControlError = 4,
        [Description("Irrecoverable Error")]
        IrrecoverableError = 5,
        [Description("Equipment Status Warning")]
        EquipmentStatusWarning = 6,
        [Description("Attention Flags")]
        AttentionFlags = 7,
        [Description("Data Integrity")]
        DataIntegrity = 8,
        [Description("Other Categories")]
        OtherCategories = 9
    }

    /// <summary>
    /// The descriptions for the two direction members are short arrow labels rather than the member
    /// names.
    /// </summary>
    public enum LogFormat
    {
        [Description("System")]
        System,
        [Description("E->H")]
        EquipmentToHost,
        [Description("H->E")]
        HostToEquipment,
        [Description("Buffer")]
        Buffer
    }

    /// <summary>
    /// OK is 0, so a default result reads as success; the failure kinds follow as 1 through 6 in
    /// declaration order.
    /// </summary>
    public enum ValidateType : byte
    {
        [Description("OK")]
        OK,
        [Description("IllegalDeviceId")]
        IllegalDeviceId,
        [Description("IllegalStream")]
        IllegalStream,
        [Description("IllegalFunction")]
        IllegalFunction,
        [Description("IllegalData")]
        IllegalData,
        [Description("NotSupportFunction")]
        NotSupportFunction,
        [Description("Other")]
        Other
    }
}
