// STAND-IN for the eSellerate licence control (ESELLERATECONTROL350Lib, a COM library that cannot
// be had here). It is a licence server stand-in, so it always refuses: every serial number is
// reported invalid, and the member limit of MembersExtendedCollection.Add stays in force.
namespace ESELLERATECONTROL350Lib
{
	public class eSellerClass
	{
		/// <summary>
		/// Always -1, the code for a serial number that does not validate.
		/// </summary>
		public int ValidateSerialNumber(string serialNumber, string name, string extraData, string publisherId)
		{
			return -1;
		}
	}
}
