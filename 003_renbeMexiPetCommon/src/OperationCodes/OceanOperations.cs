/*
 * Single operation code 180 for leaving the ocean, typed as short unlike most other operation
 * enums.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum OceanOperations : short {
        ExitFromOcean = 180
    }
}
