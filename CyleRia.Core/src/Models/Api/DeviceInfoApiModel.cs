/*
 * Describes a device by type, id, details and version, along with its UTC creation time and the
 * UTC end of its initial trial.
 */
using System;

namespace CyleRia.Core.Models.Api
{
    public class DeviceInfoApiModel
    {
        public string DeviceType { get; set; }
        public string DeviceId { get; set; }
        public string DeviceInfo { get; set; }
        public string DeviceVersion { get; set; }
        public DateTime CreateDateTimeUTC { get; set; }
        public DateTime InitialTrialExpirationDateTimeUTC { get; set; }
    }
}
