/*
 * Byte parameter codes 195 to 200 for pet fields: id, genome, experience, both kinds of money and
 * ELO.
 */
namespace renbeMex.iPet.Common.DataCodes {
    using ProtoBuf;

    // Operation param codes
    public enum PetDataCodes : byte {
        PetId = 200,

        PetGenome = 199,

        Experience = 198,

        VirtualMoney = 197,

        RealMoney = 196,

        ELO = 195,
    }
}
