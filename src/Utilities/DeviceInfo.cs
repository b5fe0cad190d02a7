/*
 * Immutable record of a serial port name and the vendor and product IDs whose registry match found
 * it; LensConnect copies the IDs from the port it opens.
 */
namespace LensUtility.Utilities
{
    /// <summary>
    /// USBシリアルデバイスの情報
    /// </summary>
    class DeviceInfo
    {
        public DeviceInfo(string portName, string venderId, string productId)
        {
            PortName = portName;
            VenderId = venderId;
            ProductId = productId;
        }

        public string PortName { get; private set; }

        public string VenderId { get; private set; }

        public string ProductId { get; private set; }
    }
}
