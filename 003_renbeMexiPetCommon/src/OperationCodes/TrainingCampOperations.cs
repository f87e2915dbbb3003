namespace renbeMex.iPet.Common.OperationCodes {
    /// <summary>
    /// Codes 170 and 169.
    /// </summary>
    public enum TrainingCampOperations : byte { 
        LearnSkill = 170,

        /// <summary>
        /// Up skill on next level
        /// </summary>
        UpSkillLevel = 169
    }
}
