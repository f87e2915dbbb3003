/*
 * Operation codes allowed before login: register at 254 and login at 255, each in its own nested
 * enum.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public class UnauthorizedOperations {
        public enum RegistrationCodes : byte {
            Register = 254
        }

        public enum LoginCodes : byte {
            Login = 255
        }
    }
}
