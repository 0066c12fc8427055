/*
 * Acknowledge and result codes, each with an explicit number so that a received integer casts
 * directly to the matching member. Most members carry a Description attribute with readable text.
 * Only SecsEAC is byte-backed; the rest use the default int. Several types leave gaps or start
 * above zero, so some integers, including 0 for those types, cast to values that no member names.
 */
using System.ComponentModel;

namespace SecsGem.Core.SecsEnumData
{
    /// <summary>
    /// Values run from 0 to 5 with Other last; a value above 5 casts to an unnamed member.
    /// </summary>
    public enum SecsDRACK
    {
        [Description("Accept")]
        Accept = 0,
        [Description("Denied. Insufficient space")]
        DeniedInsufficientSpace = 1,
        [Description("Denied.Invalid format")]
        DeniedInvalidFormat = 2,
        [Description("Denied. At least one RPID already defined")]
        DeniedRpidDefined = 3,
        [Description(" Denied. At least VID does not exist")]
        DeniedVidNotExist = 4,
        [Description("Other")]
        Other = 5
    }

    /// <summary>
    /// Values 0 through 4, with 0 first, so a default instance reads as EveryThingCorrect.
    /// </summary>
    public enum SecsTIACCK
    {
        [Description("EveryThing Correct")]
        EveryThingCorrect = 0,
        [Description("Too many SVIDs")]
        TooManySvids = 1,
        [Description("No More Traces allowed")]
        NoMoreTracesAllowed = 2,
        [Description("Invalid Period")]
        InvalidPeriod = 3,
        [Description("Other")]
        Other = 4
    }

    /// <summary>
    /// Has one member, 0; any other value is unnamed.
    /// </summary>
    public enum SecsOFLACK
    {
        [Description("AcknowLedge")]
        Acknowledge = 0
    }

    /// <summary>
    /// Byte-backed, so a one-byte code converts with a direct cast; values 0 through 4 are named.
    /// </summary>
    public enum SecsEAC : byte
    {
        [Description("Acknowledge")]
        Acknowledge = 0,
        [Description("Denied. At least on constant dose not exist")]
        DenyiedNotExist = 1,
        [Description("Denied. Busy")]
        DeniedBusy = 2,
        [Description("Denied. At least one constant out of range")]
        DeniedOutOfRange = 3,
        [Description("Other")]
        Other = 4
    }

    /// <summary>
    /// No member has the value 1, so casting 1 yields an unnamed value whose ToString is "1".
    /// </summary>
    public enum SecsACK1
    {
        [Description("completed or done")]
        Done = 0,
        [Description("the read back data is different from wrote data")]
        Different = 2,
        [Description("Tag read/write failure")]
        Failure = 3
    }

    /// <summary>
    /// Codes 0 to 2 match SecsDRACK, but 3 onward name different conditions, and Other is 6 here
    /// but 5 there, so the two types cannot be swapped by value.
    /// </summary>
    public enum SecsLRACK
    {
        [Description("Accept")]
        Accept = 0,
        [Description("Denied. Insufficient space")]
        DeniedInsufficientSpace = 1,
        [Description("Denied.Invalid format")]
        DeniedInvalidFormat = 2,
        [Description("Denied. At least one CEID link already defined")]
        DeniedCeidDefined = 3,
        [Description(" Denied. At least one CEID does not exist")]
        DeniedCeidNotExist = 4,
        [Description(" Denied. At least one RPTID does not exist")]
        DeniedRpidNotExist = 5,
        [Description("Other")]
        Other = 6
    }

    /// <summary>
    /// Values 0 to 2, with Other at 2.
    /// </summary>
    public enum SecsERACK
    {
        [Description("Accepted")]
        Accepted = 0,
        [Description("Denied. At least one CEID does not exist")]
        DeniedCeidNotExist = 1,
        [Description("Other")]
        Other = 2
    }

    /// <summary>
    /// Starts at 1, so the default value 0 has no member.
    /// </summary>
    public enum SecsSTRACK
    {
        [Description("Spooling not allowed for stream")]
        NotAllowed = 1,
        [Description("Stream unknown")]
        StreamUnknown = 2,
        [Description("Unkown function specified for this stream")]
        FunctionUnkownForStream = 3,
        [Description("Secondary function specified for this stream")]
        SecondaryFunction = 4
    }

    /// <summary>
    /// No Description attributes; only 0 and 1 are named.
    /// </summary>
    public enum SecsRAC
    {
        Done = 0,
        Denied = 1
    }

    /// <summary>
    /// Its members differ from those of the similarly named SecsTIACCK above, so values must not be
    /// moved between the two types.
    /// </summary>
    public enum SecsTIACK
    {
        [Description("OK")]
        OK = 0,
        [Description("Error not done")]
        Error = 1,
        [Description("Reserved")]
        Reserved = 2
    }

    /// <summary>
    /// Values 0 to 2, with 0 first and so the default.
    /// </summary>
    public enum SecsONLACK
    {
        [Description("On-Line Accepted")]
        Accepted = 0,
        [Description("On-Line Not Allowed")]
        NotAllowed = 1,
        [Description("Already On-Line")]
        AlreadyOnLine = 2
    }

    /// <summary>
    /// No values are assigned, so Success is 0 and Error is 1.
    /// </summary>
    public enum SecsOBJACK
    {
        Success,
        Error
    }

    /// <summary>
    /// Values 0 through 7 in order.
    /// </summary>
    public enum SecsCAACK
    {
        [Description("Acknowledge")]
        Acknowledge = 0,
        [Description("Invalid Command")]
        InvalidCommand = 1,
        [Description("Cannot perform now")]
        CannotPerform = 2,
        [Description("Invalid data or argument")]
        InvalidData = 3,
        [Description("Acknowledge,request completion signaled later by an event")]
        AcknowledgeWithLaterPerform = 4,
        [Description(" Rejected,Invalid state")]
        Rejected = 5,
        [Description("Command Performed with errors")]
        CommandPerformedError = 6,
        [Description("Reserved")]
        Reserverd = 7
    }

    /// <summary>
    /// SecsACKC5 and SecsACKC6 have the same numbers and texts but are separate types, so moving a
    /// value from one to the other needs a cast through an integer.
    /// </summary>
    public enum SecsACKC5
    {
        [Description("Accepted")]
        Accepted = 0,
        [Description("Error")]
        Error = 1
    }

    public enum SecsACKC6
    {
        [Description("Accepted")]
        Accepted = 0,
        [Description("Error")]
        Error = 1
    }

    /// <summary>
    /// Values 0 through 6, with Other last.
    /// </summary>
    public enum SecsACKC7
    {
        [Description("Accepted")]
        Accepted = 0,
        [Description("Permission not granted")]
        PermissionNotGranted = 1,
        [Description("Lengthh Error")]
        LengthError = 2,
        [Description("Matrix Overflow")]
        MatrixOverflow = 3,
        [Description("PPID not found")]
        PPIDNotExist = 4,
        [Description("Mode UnSupported")]
        ModeUnsupported = 5,
        [Description("Other")]
        Other = 6
    }

    /// <summary>
    /// Values 0 through 7; Other carries no Description.
    /// </summary>
    public enum SecsHCACK
    {
        [Description("Acknowledge,Command has been performed")]
        Acknowledge = 0,
        [Description("Command does not exist")]
        CommandNotExist = 1,
        [Description("Cannot Perform Now")]
        CannotPerformNow = 2,
        [Description("At least one parameter is invalid")]
        InvalidParameter = 3,
        [Description("Acknowledge, command will be performed with completion signaled later by an event")]
        AcknowledgeLater = 4,
        [Description("Rejected,Already in Desired Condition")]
        Rejected = 5,
        [Description("No such object exists")]
        ObjectNotExists = 6,
        /// <summary>
        /// Without a Description attribute, reading a description for this member finds none,
        /// unlike its siblings.
        /// </summary>
        Other = 7
    }

    /// <summary>
    /// Named values are 0 to 2 and then 64 to 66; anything from 3 to 63 casts to an unnamed value.
    /// </summary>
    public enum SecsCMDA
    {
        [Description("Completed or done")]
        Done = 0,
        [Description("Command does not exist")]
        CommandNotExist = 1,
        [Description("Cannot Perform Now")]
        CannotPerformNow = 2,
        [Description("PLUS In Manual Mode")]
        PLUSInManualMode = 64,
        [Description("No Pod in place")]
        NoPodInPlace = 65,
        [Description("Host Not Ready")]
        HostNotReady = 66
    }

    /// <summary>
    /// Starts at 1, so the default value 0 has no member.
    /// </summary>
    public enum SecsCPACK
    {
        [Description("Parameter name (CPNAME) does not exist")]
        ParameterNameNotExist = 1,
        [Description("Illegal Value Specified for CPVAL")]
        IllegalValue = 2,
        [Description("Illegal Format specified for CPVAL")]
        IllegalFormat = 3,
        [Description("Other")]
        Other = 4
    }

    /// <summary>
    /// Values 0 through 3, with Other last.
    /// </summary>
    public enum SecsACKC10
    {
        [Description("Accepted for display")]
        Accepted = 0,
        [Description("Message will not be displayed")]
        MessageNotDisplay = 1,
        [Description("Terminal not avaible")]
        TerminalNotAvaible = 2,
        [Description("Other")]
        Other = 3
    }

    /// <summary>
    /// Two members, 0 and 1; 0 is the default.
    /// </summary>
    public enum SecsRSPACK
    {
        [Description("Acknowledge, spooling setup accepted")]
        Acknowledge = 0,
        [Description("Spooling setup rejected")]
        Reject = 1
    }

    /// <summary>
    /// Values 0 to 2, with 0 as the default.
    /// </summary>
    public enum SecsRSDA
    {
        [Description("OK")]
        OK = 0,
        [Description("Denied, busy try later")]
        DeniedTryLater = 1,
        [Description("Denied,spooled data does not exist")]
        DeniedDataNotExist = 2
    }

    /// <summary>
    /// Two members without Description attributes; 0 is the default.
    /// </summary>
    public enum SecsCOMMACK
    {
        Accepted = 0,
        Denied = 1
    }
}
