namespace renbeMex.iPet.Common.OperationReturnCodes {
    /// <summary>
    /// Codes 230 and 231; keep clear of other return-code ranges.
    /// </summary>
    public enum TrainingCampReturnCodes : short {
        /// <summary>
        /// Not enough virtual money, skill exists, pet already has three skill...
        /// </summary>
        ImpossibleLearnSkill = 230,

        /// <summary>
        /// Skill don't exists or skill isn't trained.
        /// </summary>
        ImpossibleUpSkillLevel = 231,
    }
}
