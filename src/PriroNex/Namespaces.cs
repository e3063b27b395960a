// Namespaces the client's files import (UILittleGameEvent.cs, BGMusic.cs) without using anything
// from them.
namespace PriroNex.Global
{
}

namespace PriroNex.Define
{
}
