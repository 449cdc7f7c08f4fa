// Stand-in for the project's sign-in / back-end data controller: the player counts as signed in from the start.
using System.Threading.Tasks;

namespace GrandSniperZombieShow
{
    /// <summary>The player's account; AuthenticatedTask completes once the player is signed in.</summary>
    public abstract class AbstractDataController
    {
        public static readonly AbstractDataController Instanse = new LocalDataController();

        public Task AuthenticatedTask { get; protected set; }

        /// <summary>A local player, signed in without a server.</summary>
        private sealed class LocalDataController : AbstractDataController
        {
            public LocalDataController()
            {
                AuthenticatedTask = Task.CompletedTask;
            }
        }
    }
}
