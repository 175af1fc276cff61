/*
 * Declares the option and identifier enumerations of the CodeTracker namespace; every member has
 * an explicit value, so the numbers stay fixed if members are added or reordered.
 */
namespace CodeTracker
{
    /// <summary>
    /// Manual is 0, so a field of this type that was never set reads as Manual.
    /// </summary>
    public enum ClassificationMode
    {
        Manual = 0,
        RuleSetsOnly = 1,
        BuiltInOnly = 2,
        Ludicrous = 3,
    }

    public enum ClassificationType
    {
        None = 0,
        NS3457 = 1,
        PA0802 = 2,
        NS3451 = 3,
    }

    public enum CompareType
    {
        None = 0,
        Equals = 1,
        IsNotEqual = 2,
        Contains = 3,
        BeginsWith = 4,
        EndsWith = 5,
    }

    /// <summary>
    /// OR is 0 and so is the value of an Operator that was never set.
    /// </summary>
    public enum Operator
    {
        OR = 0,
        AND = 1,
        NOT = 2,
        RGX = 3,
    }

    public enum PropertyId
    {
        RefPriSysClass = 0,
        RefPriSysNo1 = 1,
        RefPriSysNo2 = 2,
        RefCompOccNo = 3,
        RefCompClass = 4,
        RefCompTypeNo1 = 5,
        RefCompTypeNo2 = 6,
        GroupRefPriSysNo1 = 7,
        RefPriSysComp = 8,
        AutoType = 9,
    }

    /// <summary>
    /// None is 0, the value of a RequestId that was never set.
    /// </summary>
    public enum RequestId
    {
        None = 0,
        OverrideRefPriSysClass = 1,
        OverrideRefCompClass = 2,
        OverrideNone = 3,
        OverrideRefPriSysComp = 4,
        Accept = 5,
        CopyDown = 6,
        RefStringOverrideFormat = 7,
        TFMAnalyze = 8,
        AutoNumber = 9,
        SelectAllElements = 10,
        ResetSysNo1 = 11,
        ResetSysNo2 = 12,
        ResetCompOccNo = 13,
        ResetCompNo1 = 14,
        ResetCompNo2 = 15,
        CloseDialog = 16,
        GetCurrentView = 17,
        RefreshView = 18,
    }

    public enum RuleSetSortOrder
    {
        AsEvaluated = 0,
        ByClassification = 1,
    }

    /// <summary>
    /// EntireModel is 0, so it is what an unset scope holds.
    /// </summary>
    public enum ScopeType
    {
        EntireModel = 0,
        ActiveView = 1,
        Types = 2,
    }

    public enum SourceType
    {
        TFMSystem = 0,
        TFMComponentType = 1,
        IFC = 2,
        Custom = 3,
    }

    public enum ZoneHeight
    {
        ActualHeight = 0,
        NextBuildingStorey = 1,
        HeightParameter = 2,
    }
}
