namespace renbeMex.iPet.Common.OperationReturnCodes {
    /// <summary>
    /// Range 210 to 211.
    /// </summary>
    public enum LabReturnCodes : short {
        /// <summary>
        /// Impossible craft item (not enough empty slorts or incorret source item ids).
        /// </summary>
        ImpossibleCraftItem = 210,

        /// <summary>
        /// Empty lab game result.
        /// </summary>
        EmptyLabGameResult = 211
    }
}
