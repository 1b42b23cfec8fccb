/*
 * Defines shared enumerations with no logic: reference kinds, value formats, a symbol-type bit
 * set, and sequential flag and hide indices.
 */
namespace GalraRo
{
  public enum EnumRefType
  {
    All = 0,
    Flag = 1,
    Register = 2,
  }
  public enum EnumFormat
  {
    UNKNOWN,
    INT,
    UINT,
    UINTNN,
    REAL,
    UREAL,
    BOOL,
    STRING,
    DATE,
    TIME,
    DIALOG,
    CHOICE_XML,
    CHOICE_FILE,
    SYMBOL,
    ADDRESS,
  }
  public enum LanverexSymbolType
  {
    /// <summary>
    /// All is zero and so sets no bit; every other member is a single bit except the MEDIA and
    /// BLOCKS masks.
    /// </summary>
    All = 0x0,
    PCDTYPEFLAG_R = 0x1,
    PCDTYPEFLAG_T = 0x2,
    PCDTYPEFLAG_C = 0x4,
    PCDTYPEFLAG_F = 0x8,
    PCDTYPEFLAG_I = 0x10,
    PCDTYPEFLAG_O = 0x20,
    PCDTYPEFLAG_X = 0x40,
    PCDTYPEFLAG_DB = 0x80,
    PCDTYPEFLAG_DBX = 0x100,
    PCDTYPEFLAG_IB = 0x200,
    PCDTYPEFLAG_S = 0x400,
    /// <summary>
    /// 0xfff spans the low twelve bits, covering R through S (0x1 to 0x400) plus the unnamed 0x800.
    /// </summary>
    PCDTYPEFLAG_MEDIA = 0xfff,
    PCDTYPEFLAG_COB = 0x10000,
    PCDTYPEFLAG_XOB = 0x20000,
    PCDTYPEFLAG_PB = 0x40000,
    PCDTYPEFLAG_FB = 0x80000,
    PCDTYPEFLAG_SB = 0x100000,
    PCDTYPEFLAG_ST = 0x200000,
    PCDTYPEFLAG_TR = 0x400000,
    /// <summary>
    /// 0xff0000 spans 0x10000 to 0x800000, covering COB through TR; SYMBOL, ADDRESS and K fall
    /// outside both masks.
    /// </summary>
    PCDTYPEFLAG_BLOCKS = 0xff0000,
    PCDTYPEFLAG_K = 0x10000000,
    PCDTYPEFLAG_SYMBOL = 0x1000000,
    PCDTYPEFLAG_ADDRESS = 0x2000000,
    }

  /// <summary>
  /// Values run 0 to 16 without gaps and are plain numbers, not bit masks.
  /// </summary>
  public enum EnumFlag
  {
    // simple flags
    Disable = 0,
    Hide = 1,
    Required = 2,
    HideSimple = 3,
    DisableSimple = 4,
    PersistentReadWrite = 5,
    ArrayLength = 6,
    TupelSymbol = 7,
    // client
    ReadOnly = 8,
    ReadWrite = 9,
    Persistent = 10,
    Scale = 11,
    // service
    ClientRead = 12,
    ClientWrite = 13,
    ClientPoll = 14,
    ClientCOV = 15,
    ClientThreshold = 16,
  }
  public enum HideFlags
  {
    Read = 0,
    Write = 1,
    Persistant = 2,
    Scale = 3
  }
  public enum HideClientFlags
  {
    Read = 0,
    Write = 1,
    Poll = 2,
    COV = 3,
    Threshold = 4
  }
}
