/*
 * Declares an abstraction with one read-only flag reporting whether a network is available.
 */
namespace Caltatia.Common.Interfaces {
    public interface INetworkInformation {
        bool IsNetworkAvailable { get; }
    }
}
