/*
 * Restores the member's play data through MemberRepository and then saves it to GameRegistry.
 */
using System.Threading.Tasks;
using Domain.BL.Member;

namespace Domain.BL.Game
{
    public class GameRestoreTask
    {
        public async Task RunAsync()
        {
            await GameRegistry.SavePlayDataAsync(await new MemberRepository().RestoreAsync());
        }
    }
}
