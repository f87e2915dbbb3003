namespace renbeMex.iPet.Common.OperationCodes {
    /// <summary>
    /// Unique among operation codes.
    /// </summary>
    public enum PetCreationOperations : byte {
        /// <summary>
        /// Creating pet
        /// </summary>
        CreatePet = 250
    }
}
