namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    /// <summary>
    /// Day and monthth top lab game points
    /// </summary>
    public class LabGameStatisticsDTO {
        public IList<LabGameRatingDTO> DayTopPlayers { get; set; }

        public IList<LabGameRatingDTO> MonthTopPlayers { get; set; }
    }
}
