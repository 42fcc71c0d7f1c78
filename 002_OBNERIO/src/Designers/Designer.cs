using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Designers
{
    /// <summary>
    /// The visual side of a designed object: holds the control that shows it.
    /// </summary>
    public class Designer<T>
    {
        /// <summary>
        /// The object this designer shows. It is fixed for the designer's lifetime.
        /// </summary>
        protected readonly T designObject;
        /// <summary>
        /// Set by subclasses; NodeDesigner sets it in its constructor.
        /// </summary>
        internal Control control;

        public Designer(T designObject)
        {
            this.designObject = designObject;
        }

        public Control Control
        {
            get { return control; }
        }
    }

    /// <summary>
    /// Designer state of an object that is kept with it: its bounds and the states of its pins.
    /// </summary>
    [Serializable]
    public class DesignerData
    {
        [Serializable]
        public class PinState
        {
            internal int index;

            public string Name { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Default size of 150 by 50 at the origin, in effect until the node is given its own
        /// bounds.
        /// </summary>
        internal Rectangle bounds = new Rectangle(0, 0, 150, 50);
        internal int cornerRadius = 6;
        /// <summary>
        /// Keyed by pin index.
        /// </summary>
        internal Dictionary<int, PinState> pinStates = new Dictionary<int, PinState>();
    }

    /// <summary>
    /// Designer of a node: a NodeDesignerControl on the program designer.
    /// </summary>
    public class NodeDesigner : Designer<Node>
    {
        internal ProgramDesignerControl programDesignerControl;

        public NodeDesigner(Node node) : base(node)
        {
            if (node.program.designer == null) // the program's designer is gone once its tab was closed
                node.program.designer = new ProgramDesigner(node.program);
            // Virtual call from the constructor. An override runs before the derived constructor
            // body, so NodeContainerDesigner captures its control inside the override.
            control = CreateNodeControl(node);
            control.Bounds = node.designerData.bounds; // the node's own size, before a container lays out its inner controls
        }

        protected virtual NodeDesignerControl CreateNodeControl(Node node)
        {
            return new NodeDesignerControl(node);
        }
    }

    /// <summary>
    /// Designer of a node that holds other controls.
    /// </summary>
    public class NodeContainerDesigner : NodeDesigner
    {
        internal NodeContainerDesignerControl nodeDesignerControl;

        public NodeContainerDesigner(Node node) : base(node)
        {
        }

        protected override NodeDesignerControl CreateNodeControl(Node node)
        {
            // Keeps a typed reference next to the base class's untyped control.
            return nodeDesignerControl = new NodeContainerDesignerControl(node);
        }

        public NodeContainerDesignerControl ContainerControl
        {
            get { return nodeDesignerControl; }
        }
    }
}
