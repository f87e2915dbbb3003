// Named by a using in UIStartController.cs; holds no types.
namespace Core.Domain
{
}
