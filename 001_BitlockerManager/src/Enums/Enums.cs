 
/*
 * Declares named codes for BitLocker volume state, key protectors, encryption methods, conversion
 * and wiping progress, and test results. Members without an explicit value are numbered from zero
 * by position, so their order is part of their meaning.
 */
namespace BitlockerManager.Enums
{
    /// <summary>
    /// This enum keeps the default int base, while the rest declare uint; Program casts both this
    /// value and the WMI ProtectionStatus to uint before comparing, so Unknown compares as 2.
    /// </summary>
    public enum ProtectionStatus 
    {
        Unprotected,
        Protected,
        Unknown
    }
 
    public enum LockStatus : uint
    {
        Unlocked,
        Locked
    }
 
    public enum KeyProtectorType : uint
    {
        Unknown= 0,
        TPM= 1 ,
        ExternalKey= 2 ,
        NumericalPassword= 3 ,
        TPMAndPIN= 4 ,
        TPMAndStartupKey= 5 ,
        TPMAndPINAndStartupKey= 6 ,
        PublicKey= 7 ,
        Passphrase= 8 ,
        TPMCertificate= 9 ,
        CNG= 10 ,
    }
 
 
    /// <summary>
    /// The members up to XTS_AES_256 are numbered 0 through 7 by position, so inserting or
    /// reordering one shifts every later code; UNKNOWN is pinned at 0xfffffffe, outside that
    /// sequence.
    /// </summary>
    public enum EncryptionMethod: uint
    {
        None,
        AES_128_WITH_DIFFUSER,
        AES_256_WITH_DIFFUSER,
        AES_128,
        AES_256,
        HARDWARE_ENCRYPTION,
        XTS_AES_128,
        XTS_AES_256,
        UNKNOWN = 0xfffffffe
    }
 
    /// <summary>
    /// Six states numbered 0 to 5 in declaration order, with FullyDecrypted as 0.
    /// </summary>
    public enum ConversionStatus : uint
    {
        FullyDecrypted,
        FullyEncrypted,
        EncryptionInProgress,
        DecryptionInProgress,
        EncryptionPaused,
        DecryptionPaused
    }
 
    public enum CertificateType : uint
    {
        DRA = 1,/*     Data Recovery Agent     */
        NotDRA = 2
    }
 
 
 
    public enum WipingStatus : uint
    {
        FreeSpaceNotWiped   ,
        FreeSpaceWiped,
        FreeSpaceWipingInProgress,
        FreeSpaceWipingPaused
    }
 
    public enum ForceEncryptionType : uint
    {
        Unspecified,
        Software,
        Hardware
    }
 
 
    public enum HardwareEncryptionStatus : uint
    {
        Notsupported = 0,
        NoProtection = 1,
        UsesSoftware = 2,
        UsesHardware = 3,
    }
 
    public enum FVEMetadataVersion : uint
    {
        Unknown,
        Vista,
        Win7
    }
 
    public enum KeyProtectorFlag : uint
    {
        FLAG_NONE = 0x0,
        FLAG_UNLOCK_AS_SERVICE_ACCOUNT = 0x1
    }
 
    /// <summary>
    /// Each failure value has the high bit set and does not fit in a signed int, so the enum needs
    /// the uint base; NoError is 0.
    /// </summary>
    public enum TestError : uint
    {
        NoError = 0,
        KEYFILE_NOT_FOUND = 0x8031003C,
        KEYFILE_INVALID = 0x8031003D,
        TPM_DISABLED = 0x8031003F,
        TPM_INVALID_PCR = 0x80310041,
        PIN_INVALID = 0x80310043
    }
 
    public enum TestStatus
    {
        NotFailed_and_NonePending = 0,
        Failed = 1,
        Pending = 2
    }
 
    /// <summary>
    /// Holds the same two values, 0 and 1, as KeyProtectorFlag.
    /// </summary>
    public enum ActiveDirectoryFlag : uint
    {
        None = 0,
        UnlockAsServiceAccount = 1
    }
}
