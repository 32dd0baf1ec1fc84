/*
 * Supplies the vendor code and the login scope that DogCheck passes to Dog.Login, plus a constant
 * file id.
 */
using System.Runtime.CompilerServices;

namespace GalvaLin
{
    public class VendorCode
    {
        //Change Vendor FileID only if your Vendor FileID is different than default FileID
        public const int FileId = 65524; // default Fid

        //Vendor Code
        private static string vendorCodeString = "VENDOR_CODE_PLACEHOLDER";

        /// <summary>
        /// Read-only, so callers can use the code but not replace it.
        /// </summary>
        public static string Code
        {
            get
            {
                return vendorCodeString;
            }
        }

        //Scope for License access
        public const string defaultScope = "<dogscope />"; // default scope is OK for most cases
    }

}
