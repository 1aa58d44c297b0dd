/*
 * Entry point: creates the game, runs its loop and disposes it on exit.
 */
namespace monacoGP_XNA
{
    static class program
    {
        static void Main(string[] args)
        {
            using (main game = new main())
                game.Run();
        }
    }
}
