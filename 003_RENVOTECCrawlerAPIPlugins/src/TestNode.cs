using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Plugins.Properties;
using System;

namespace RENVOTEC.Crawler.API.Plugins
{
    /// <summary>
    /// Test node class
    /// </summary>
    /// <seealso cref="RENVOTEC.Crawler.API.Model.Node" />
    [Serializable]
    [NodeInfo("Test", Category = "General", Description = "This is only a test node!", DefaultWidth = 150, DefaultHeight = 60)]
    [NodeInfo.NodeInfoIcon(typeof(Resources), "TestNodeIcon")]
    public class TestNode : Node
    {
        #region Members

        private string test_1;
        private string test_2 = "";
        /// <summary>
        /// test_3 is exposed read-only, so it always stays "test 3".
        /// </summary>
        private string test_3 = "test 3";
        private int test_4 = 4;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TestNode" /> class.
        /// </summary>
        public TestNode() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestNode" /> class.
        /// </summary>
        public TestNode(Program program) 
            : base(program) 
        {
            Name = "Test";
            // Goes through the property, so the Test_2 notification is raised during construction.
            Test_2 = "Test 2";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the designer.
        /// </summary>
        public override void CreateDesigner()
        {
            base.CreateDesigner();
            Designer.Control.BackColor = System.Drawing.Color.DarkOliveGreen;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets the test_1.
        /// </summary>
        /// <value>
        /// The test_1.
        /// </value>
        [NodePropertyPin]
        public string Test_1 { set { test_1 = value;  NotifyPropertyChange("Test_1"); } }

        /// <summary>
        /// Gets or sets the test_2.
        /// </summary>
        /// <value>
        /// The test_2.
        /// </value>
        [NodePropertyPin]
        public string Test_2 { get { return test_2; } set { test_2 = value; NotifyPropertyChange("Test_2"); } }

        /// <summary>
        /// Gets the test_3.
        /// </summary>
        /// <value>
        /// The test_3.
        /// </value>
        [NodePropertyPin]
        public string Test_3 { get { return test_3; } }

        /// <summary>
        /// Gets or sets the test_4.
        /// </summary>
        /// <value>
        /// The test_4.
        /// </value>
        [NodePropertyPin]
        public int Test_4 { get { return test_4; } set { test_4 = value; NotifyPropertyChange("Test_4"); } }

        #endregion
    }
}
