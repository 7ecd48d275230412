// Stand-in for ArabicSupport: Gameplay imports the namespace but uses nothing from it.
namespace ArabicSupport
{
}
