/*
 * Something the player can activate; callers check enabled before calling Use.
 */
namespace ixtador.brasatra
{
    public interface IUsable
    {
        void Use();
        bool enabled { get; }
    }
}
