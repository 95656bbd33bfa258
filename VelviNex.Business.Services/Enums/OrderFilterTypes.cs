namespace VelviNex.Business.Enums
{
    /// <summary>
    /// The order filters of the order view. The values are the @filter codes of
    /// OrderGetWithFilterV2 and OrderImagePreviewFilteredV2, and the client sends them as int.
    /// </summary>
    public enum OrderFilterTypes
    {
        Nothing = 0,
        SameRecord = 1,
        Slate = 2,
        UniqueNameNumberWithScans = 3,
        /// <summary>
        /// Code 5: the order view keeps its filter position on Next and does not save on Next Set
        /// for this filter.
        /// </summary>
        PackageExistWithoutScans = 5
    }
}
