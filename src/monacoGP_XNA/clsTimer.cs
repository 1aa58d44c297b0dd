/*
 * Measures elapsed milliseconds of game time, with pause and resume, by keeping a start mark and,
 * while paused, a frozen elapsed count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace monacoGP_XNA
{
    // The timer is based on GameTime.TotalMiliseconds
    public class clsTimer
    {

        /// <summary>
        /// Game time in milliseconds at which counting began, moved forward by unpause so that
        /// paused spans are excluded.
        /// </summary>
        private int startTicks;
        private int pausedTicks;
        private bool paused;
        private bool started;

        public clsTimer()
        {
            startTicks = 0;
            pausedTicks = 0;
            paused = false;
            started = false;
        }

        public void start(GameTime inGameTime)
        {
            started = true;
            paused = false;
            startTicks = (int)inGameTime.TotalGameTime.TotalMilliseconds;
        }

        public void stop()
        {
            started = false;
            paused = false;
        }

        private void reset()
        {
            started = false;
            paused = false;
            startTicks = 0;
            pausedTicks = 0;
        }

        public void pause(GameTime inGameTime)
        {
            // A second pause while already paused is ignored, keeping the first frozen count;
            // pausing a stopped timer does nothing.
            if ((started == true) && (paused == false))
            {
                paused = true;
                pausedTicks = (int)inGameTime.TotalGameTime.TotalMilliseconds - startTicks;
            }
        }

        public void unpause(GameTime inGameTime)
        {
            if (paused == true)
            {
                paused = false;
                // Started at 1000, paused at 4000 (pausedTicks 3000) and resumed at 10000 gives
                // startTicks 7000, so get_ticks at 11000 returns 4000.
                startTicks = (int)inGameTime.TotalGameTime.TotalMilliseconds - pausedTicks;
                pausedTicks = 0;
            }
        }

        /// <summary>
        /// Returns 0 after stop or before start; stop keeps startTicks, but the next start
        /// overwrites it.
        /// </summary>
        public int get_ticks(GameTime inGameTime)
        {
            if (started == true)
            {
                if (paused == true)
                {
                    return pausedTicks;
                }
                else
                {
                    return (int)inGameTime.TotalGameTime.TotalMilliseconds - startTicks;
                }
            }

            return 0;
        }

        private bool is_started()
        {
            return started;
        }

        private bool is_paused()
        {
            return paused;
        }
    }
}
