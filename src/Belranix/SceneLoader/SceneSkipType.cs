/*
 * Names four skip modes, valued zero to three in declaration order.
 */
namespace Belranix.SceneLoader
{
public enum SceneSkipType
{
    Button,
    Instant,
    InstantComplete,
    AnyKey,
}
}
