namespace Briteza.Base.Global
{
    /// <summary>
    /// Shared conversions.
    /// </summary>
    public static class CommonFunction
    {
        /// <summary>
        /// "1" 或 "true"（不区分大小写）为 true，其余（含 null）为 false
        /// </summary>
        public static bool ConvertToBool(string _strVal)
        {
            return _strVal == "1" || string.Equals(_strVal, "true", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
