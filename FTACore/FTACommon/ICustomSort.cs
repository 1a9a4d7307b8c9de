namespace TorvaZa.SolviTo.FTACommon
{
    /// <summary>
    /// An item that knows its place among others of its kind for a given sort order.
    /// </summary>
    /// <typeparam name="T">Type of the items compared</typeparam>
    /// <typeparam name="S">Sort order (an enum)</typeparam>
    public interface ICustomSort<T, S>
    {
        /// <summary>
        /// True when this item is listed before other in the given sort order.
        /// </summary>
        bool ComesBefore(T other, S sortOrder);
    }
}
