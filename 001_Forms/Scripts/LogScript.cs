using System;
using RENVOTEC.Crawler.API.Model;

// A plain script for the code editor's script library: writes to the project's log.
public class LogScript : ProgramScript
{
    public LogScript(Program program) : base(program)
    {
    }

    public void Run()
    {
        program.Log("Script run at " + DateTime.Now.ToString("HH:mm:ss"));
    }
}
