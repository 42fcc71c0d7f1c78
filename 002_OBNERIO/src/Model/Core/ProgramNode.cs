/*
 * A graph node that refers to one program of the project by ID and exposes that program's name as
 * an output pin. Setting ProgramID stores the number, looks up the matching Program in the project
 * and caches it in myProgram. The node subscribes to the project's programs list Changed event so
 * that each change re-runs that lookup. Dispose removes the subscription before disposing the base
 * node.
 */
using RENVOTEC.Crawler.API.Model;
using System;
using System.ComponentModel;
using System.Drawing.Design;



namespace RENVOTEC.Crawler.API.Model.Core
{
    [Serializable]
    [NodeInfo("Program", typeof(ProgramNode), Category = "Core", Description = "Provide programs with input and control...")]
    public class ProgramNode : Node
    {
        internal Program myProgram = null;

        /// <summary>
        /// Starts at -1, and ID counters start at 1, so a new node finds no program and ProgramName
        /// returns an empty string.
        /// </summary>
        internal int programID = -1;
        internal string programName = "";

        public ProgramNode(Program program)
            : base(program)
        {
            program.project.programs.Changed += new EventHandler(programs_Changed);
        }

        public override void Dispose()
        {
            // Removing a freshly built delegate works because delegates for the same method and
            // target compare equal.
            program.project.programs.Changed -= new EventHandler(programs_Changed);
            base.Dispose();
        }


        void programs_Changed(object sender, EventArgs e)
        {
            // Assigning the property to itself re-runs the setter, so myProgram follows additions
            // and removals; a deleted program leaves it null.
            ProgramID = ProgramID;
        }

        [Editor(typeof(Designers.Property.ProgramIDPropertyEditor), typeof(UITypeEditor))]
        [NodeSerializeProperty]
        public int ProgramID
        {
            get { return programID; }
            set
            {
                programID = value;
                myProgram = this.program.project.FindProgramByID(programID);
            }

        }

        [NodePropertyPin(NodePinDirection.Output, false)]
        public string ProgramName
        {
            get
            {
                // The name is read live from the cached program, so renaming that program changes
                // the pin value.
                if (myProgram != null)
                    return myProgram.Name;
                else
                    return "";
            }
            private set
            {
                // An empty name leaves the node's Name unchanged.
                programName = value;
                if (programName.Length > 0)
                {
                    Name = "Program (" + programName + ")";
                }
            }
        }


    }
}
