// Stand-ins for two imported packages whose contents the game doesn't use: their namespaces alone.
namespace SimpleJSON { }

namespace Assets.NativeRateUsPro.Scripts { }
