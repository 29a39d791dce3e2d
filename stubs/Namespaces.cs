// Stand-ins for the namespaces of two assets that the scripts name in `using` and use nothing from:
// the vehicle physics kit (RVP) and the tweening library (DG.Tweening).
namespace RVP { }
namespace DG.Tweening { }
