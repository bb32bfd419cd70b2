// Stand-in for torneTec.TargetLink.DDAPI: the enumerations. Property values name their members
// (see DataDictionary.cs). Where callers start from (Enum)0 as "not read", 0 is left unnamed.
namespace torneTec.TargetLink.DDAPI
{
  /// <summary>No member names are used by the callers; values are given as numbers.</summary>
  public enum ApplicationDataTypeKindEnum { }

  public enum BaseTypeEnum { none, @bool, uint8, uint16, uint32, sint8, sint16, sint32, single, @double }

  public enum CloseSaveEnum { NoSavingNecessaryInClose }

  public enum FileTypeEnum { Custom, PreludeFile }

  public enum HandleInvalidEnum { keep = 1, replace = 2 }

  /// <summary>OBJ_KIND_OBJECT is the kind of every plain object.</summary>
  public enum ObjectKindEnum
  {
    OBJ_KIND_OBJECT,
    OBJ_KIND_CALIBRATION_ACCESS,
    OBJ_KIND_MODULE,
    OBJ_KIND_IMPLEMENTATION,
    OBJ_KIND_LOCKED,
    OBJ_KIND_REQUIREMENT,
    OBJ_KIND_RESTRICTION,
    OBJ_KIND_USER_DATA_TYPE,
    OBJ_KIND_AUTOSAR_PACKAGE,
    OBJ_KIND_DATA_STORE_CONTAINER,
    AutosarClientType,
    ServerReference,
  }

  public enum OperationArgumentKindEnum { in_, inOut_, out_ }

  public enum RunnableKindEnum { TASK = 1 }

  public enum UnitTypeEnum { SI = 1, ASAM_TransferFormat = 2 }

  public enum UpgradeEnum { UpdateWithoutQuestion }
}
