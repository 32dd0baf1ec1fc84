/*
 * Tries a login to feature 3 on the SuperDog hardware key with the VendorCode values and returns
 * the outcome as a status number.
 */
using System;
using SuperDog;

namespace GalvaLin
{
    class DogCheck
    {
        static public uint CheckDogStatus()
        {
            // 1 remains when the login gives any status other than StatusOk; 0 means the login
            // worked and was logged out.
            uint ret = 1;

            try
            {
                int FeatureID = 3;
                // create a feature object
                DogFeature feature = new DogFeature(FeatureID);

                // create a Dog object with the feature object
                Dog dog = new Dog(feature);

                DogStatus dogStatus = dog.Login(VendorCode.Code, VendorCode.defaultScope);

                if (dogStatus == DogStatus.StatusOk)
                {
                    dogStatus = dog.Logout();
                    ret = 0;
                }

                dog.Dispose();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                // 999 marks a logged exception.
                ret = 999;
            }

            return ret;

        }
    }
}
