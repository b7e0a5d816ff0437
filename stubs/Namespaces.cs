// Stand-in: empty declarations of the namespaces that the game's files import and take nothing from
// (SimpleJson, xLua, ShareSDK, MasterAudio and the game's other SDK namespaces).
namespace SimpleJson { }
namespace XLua { }
namespace cn.sharesdk.unity3d { }
namespace DarkTonic.MasterAudio { }
namespace Torbedex.Util { }
namespace ElveVia { }
namespace Protocol { }
namespace GameMsg { }
namespace GameCmd { }
