/*
 * Abstract base for scripts, holding the Program passed to its constructor.
 */
namespace RENVOTEC.Crawler.API.Model
{
    public abstract class ProgramScript
    {
        protected internal Program program;

        public ProgramScript(Program prog)
        {
            program = prog;
        }
    }
}
