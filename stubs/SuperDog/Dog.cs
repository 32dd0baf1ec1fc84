/*
 * Stand-in for the SuperDog dongle API (assembly dog_net_windows, namespace SuperDog). There is no
 * dongle on this machine, so every login is refused and every licence check stays closed.
 */
using System;

namespace SuperDog
{
    public enum DogStatus
    {
        StatusOk = 0,
        DogNotFound = 7
    }

    public class DogFeature
    {
        public DogFeature(int featureId)
        {
            FeatureId = featureId;
        }

        public int FeatureId { get; private set; }
    }

    public class Dog : IDisposable
    {
        private readonly DogFeature feature;

        public Dog(DogFeature feature)
        {
            this.feature = feature;
        }

        /// <summary>No dongle is attached: the login is refused whatever the vendor code and scope.</summary>
        public DogStatus Login(string vendorCode, string scope)
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus Logout()
        {
            return DogStatus.DogNotFound;
        }

        public void Dispose()
        {
        }
    }
}

namespace dog_net_windows
{
    /// <summary>Marker: the add-in imports this namespace, which the stand-in otherwise leaves empty.</summary>
    public static class NamespaceMarker
    {
    }
}
