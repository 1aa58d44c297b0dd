//...STAND-IN for XNA's Microsoft.Xna.Framework.Net (not in MonoGame): levelUtils only names the namespace.
namespace Microsoft.Xna.Framework.Net
{
}
