/*
 * Checks runs with no Vu present: one test starts the built robot program as a child process and
 * checks its exit and output, the other calls the extension's Connect, Read and Write directly.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xunit;

public class Tests
{
    [Fact]
    public async Task RobotProgramEndsWhenNoVuRuns()
    {
        var start = new ProcessStartInfo("dotnet", "vacuum_robot.dll")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardOutput = true,
        };
        using var robot = Process.Start(start)!;
        // Reading starts before the wait, so a full output pipe cannot stall the child before it
        // exits.
        var output = robot.StandardOutput.ReadToEndAsync();
        bool ended = robot.WaitForExit(10000);
        if (!ended)
        {
            // Ending the whole process tree keeps a hung run from outliving the test.
            robot.Kill(true);
        }
        Assert.True(ended);
        Assert.Equal(0, robot.ExitCode);
        Assert.DoesNotContain("Avancer", await output);
    }

    [Fact]
    public void ExtensionWithNoVuRunning()
    {
        Assert.Equal("-1", VuSb.Vu.Vu.Connect().ToString());
        Assert.Equal("0", VuSb.Vu.Vu.Read("detecteurcollision").ToString());
        Assert.Equal("0", VuSb.Vu.Vu.Write("moteurgaucheavant", 1).ToString());
    }
}
