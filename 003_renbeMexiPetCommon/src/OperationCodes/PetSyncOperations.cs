namespace renbeMex.iPet.Common.OperationCodes {
    /// <summary>
    /// Unique among operation codes.
    /// </summary>
    public enum PetSyncOperations : byte {
        /// <summary>
        /// Get full pet state
        /// </summary>
        GetPetState = 245
    }
}
