/*
 * Two fighter rankings, a daily one and an overall one, each a list of BattleRatingDTO rows with
 * implicit tags 1 and 2.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    public class BattleStatisticsDTO {
        public IList<BattleRatingDTO> DayTopFighters { get; set; }

        public IList<BattleRatingDTO> TopFighters { get; set; }
    }
}
