/*
 * Creates a new member through MemberRepository and saves the returned data to GameRegistry.
 */
using System.Threading.Tasks;
using Domain.BL.Member;

namespace Domain.BL.Game
{
    public class GameStartTask
    {
        public async Task RunAsync()
        {
            await GameRegistry.SavePlayDataAsync(await new MemberRepository().CreateAsync());
        }
    }
}
