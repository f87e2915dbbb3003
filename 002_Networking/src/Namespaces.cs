// Named by usings in the project's files; these hold no types.
namespace renbeMex.iPet.ConfigSchema
{
}

namespace renbeMex.iPet.Common.Lib.Configuration
{
}

namespace renbeMex.iPet.Client.Models
{
}

namespace renbeMex.iPet.Common.Domain.Items
{
}

namespace Assets.Scripts.UI.Common
{
}
