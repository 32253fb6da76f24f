namespace Almero.DSRC.NCore.RTM.Elements
{
    /// Defines interface for a vehicle registration plate
    public interface IVehicleRegistrationPlate
    {
        /// Returns the nation code of the plate
        /// @return Nation code of the plate as a string or empty if unset
        string NationCode { get; }

        /// Returns the vehicle registration number
        /// @return Vehicle registration number
        string VRN { get; }

        /// Returns codePage of the plate
        /// @return CodePage of the VRN
        CodePage CodePage { get; }
    }
}
