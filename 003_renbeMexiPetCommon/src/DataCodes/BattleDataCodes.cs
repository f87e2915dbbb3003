namespace renbeMex.iPet.Common.DataCodes {
    using ProtoBuf;

    /// <summary>
    /// DataCode for Battle service. 
    /// Uses from 165 to 170.
    /// </summary>
    public enum BattleDataCodes : byte {
        /// <summary>
        /// Flag for battle result. 
        /// Must be as verify check:
        /// Inviter accept battle request -> battle confirmed (invitee already accept)
        /// or
        /// Invitee accept battle request -> battle confirmed (inviter already accept).
        /// </summary>
        IsBattleConfirmed = 170,

        /// <summary>
        /// Flag for battle result.
        /// Must be as verify check. Invitee reject battle request -> battle rejected (inviter already accep).
        /// </summary>
        IsBattleRejectedByInviter = 169,

        /// <summary>
        /// Flag for battle result.
        /// Must be as verify check. Inviter reject battle request -> battle rejected (invitee already accep).
        /// </summary>
        IsBattleRejectedByInvitee = 168,

        /// <summary>
        /// Flag for battle turn.
        /// Must be as verify check. For client turn.
        /// </summary>
        IsClientTurn = 167,

        /// <summary>
        /// Main battle grid.
        /// </summary>
        BattleGrid = 166,

        /// <summary>
        /// Text message from player.
        /// </summary>
        TextMessage = 165
    }
}
