/*
 * Carries one log message with its type and the program and project it concerns. It derives from
 * MarshalByRefObject, so across application domains it is passed by reference.
 */
using System;

namespace RENVOTEC.Crawler.API.Model
{
    public class ProjectLogMessageEventArgs : System.MarshalByRefObject
    {

        internal Program program;
        internal Project project;
        internal string type;
        internal string msg;


        public ProjectLogMessageEventArgs(Program program, string msg, string type = "info", Project project = null)
        {
            this.program = program;

            // A given program overrides the project argument with its own project.
            if (program == null)
            {
                this.project = project;
            }
            else
            {
                this.project = this.program.project;
            }
            this.type = type;
            this.msg = msg;
        }

        public Program Program
        {
            get { return program; }
        }

        public Project Project
        {
            get { return project; }
        }

        public string Type
        {
            get { return type; }
        }
        public string Message
        {
            get { return msg; }
        }
    }
}
