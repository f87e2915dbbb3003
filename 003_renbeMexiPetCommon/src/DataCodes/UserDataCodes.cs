namespace renbeMex.iPet.Common.DataCodes {
    // Operation param codes
    public enum UserDataCodes {
        UserId = 180
    }
}
