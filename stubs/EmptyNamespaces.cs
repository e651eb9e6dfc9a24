// Stand-in for the namespaces the scripts name in usings but take nothing from (Unity, DOTween, Unity IAP, Inspector Button Pro).
namespace UnityEngine.Serialization
{
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Purchasing
{
}

namespace DG.Tweening.Core
{
}

namespace DG.Tweening.Plugins.Options
{
}

namespace com.cyborgAssets.inspectorButtonPro
{
}
