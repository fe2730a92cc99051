/*
 * Drives a robot through the VuSb library after a connection check, looping forever: forward until
 * "detecteurcollision" reads nonzero, reverse on both sides for 4000 ms, then left reverse alone
 * for 2000 ms. Motor state lives in named channels set by Vu.Write, so each phase clears the last
 * phase's channels.
 */
using Microsoft.SmallBasic.Library;

using VuSb;

internal sealed class _SmallBasicProgram
{
    internal static void _Main()
    {
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
        // Any nonzero result from Connect ends the program before any channel is written.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(VuSb.Vu.Vu.Connect() != (Microsoft.SmallBasic.Library.Primitive)0d))
        {
            Microsoft.SmallBasic.Library.Program.End();
        }

        while (true)
        {
            // Avancer jusqu'a obstacle ( mur )
            Microsoft.SmallBasic.Library.TextWindow.WriteLine((Microsoft.SmallBasic.Library.Primitive)"Avancer");
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurgaucheavant", (Microsoft.SmallBasic.Library.Primitive)1d);
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurdroitavant", (Microsoft.SmallBasic.Library.Primitive)1d);
            while (true)
            {
                // Polls with no delay: 0 keeps waiting, any other value moves on to reversing.
                if (!Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(VuSb.Vu.Vu.Read((Microsoft.SmallBasic.Library.Primitive)"detecteurcollision") == (Microsoft.SmallBasic.Library.Primitive)0d))
                {
                    break;
                }
            }
            Microsoft.SmallBasic.Library.TextWindow.WriteLine((Microsoft.SmallBasic.Library.Primitive)"Reculer");
            // Forward channels are cleared before reverse ones are set, so neither side gets both
            // directions at 1.
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurgaucheavant", (Microsoft.SmallBasic.Library.Primitive)0d);
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurdroitavant", (Microsoft.SmallBasic.Library.Primitive)0d);
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurgauchearriere", (Microsoft.SmallBasic.Library.Primitive)1d);
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurdroitarriere", (Microsoft.SmallBasic.Library.Primitive)1d);
            Microsoft.SmallBasic.Library.Program.Delay((Microsoft.SmallBasic.Library.Primitive)4000d);
            Microsoft.SmallBasic.Library.TextWindow.WriteLine((Microsoft.SmallBasic.Library.Primitive)"Tourner");
            // With only the right reverse cleared, just the left side runs, in reverse, for 2000
            // ms.
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurdroitarriere", (Microsoft.SmallBasic.Library.Primitive)0d);

            Microsoft.SmallBasic.Library.Program.Delay((Microsoft.SmallBasic.Library.Primitive)2000d);
            // All four channels are now 0 until the loop head sets the forward ones again.
            VuSb.Vu.Vu.Write((Microsoft.SmallBasic.Library.Primitive)"moteurgauchearriere", (Microsoft.SmallBasic.Library.Primitive)0d);
        }
    }
}
