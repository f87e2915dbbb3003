// Holders for the namespaces that files import and no type of the project fills; a namespace
// exists only when some type is in it.
namespace renbeMex.iPet.ConfigSchema
{
    internal static class NamespaceHolder { }
}

namespace renbeMex.iPet.Common.Lib.Configuration
{
    internal static class NamespaceHolder { }
}

namespace renbeMex.iPet.Client.Models
{
    internal static class NamespaceHolder { }
}

namespace renbeMex.iPet.Common.Domain.Items
{
    internal static class NamespaceHolder { }
}

namespace Assets.Scripts.UI.Common
{
    internal static class NamespaceHolder { }
}
