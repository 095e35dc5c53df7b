// Namespaces the game's files import without using anything from them.
namespace LitJson { }
namespace Common { }
namespace SRF { }
namespace RENRELOR { }
namespace DataCollect { }
