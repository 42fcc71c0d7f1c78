using System;
using System.Collections.Generic;
using System.Drawing;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    /// <summary>
    /// Visual representation of a 2d designer pin (connector).
    /// </summary>
    public class NodeDesignerPin
    {
        /// <summary>
        /// NodeDesignerControl which holds this pin
        /// </summary>
        internal NodeDesignerControl designerControl;
        /// <summary>
        /// Node to associate the pin with.
        /// </summary>
        internal Node node;
        /// <summary>
        /// Position of the pin
        /// </summary>
        internal Point pos;

        /// <summary>
        /// The size of the pin.
        /// </summary>
        public static int pinSize = 4;
        /// <summary>
        /// The client area in designer programs displaying nodes,
        /// this pin was last rendered at.
        /// </summary>
        internal Rectangle pinRect = new Rectangle();
        /// <summary>
        /// Represents the pin's name.
        /// </summary>
        internal string name = "";
        /// <summary>
        /// Represents the pin's info text.
        /// </summary>
        internal string info = "";
        /// <summary>
        /// Determines whether the pin is output pin.
        /// </summary>
        internal bool isOutput = false;
        /// <summary>
        /// Represents the pin's registration type.
        /// This could be a property, an output state or an input state.
        /// </summary>
        internal NodeDesignerPinType type = NodeDesignerPinType.Property;

        /// <summary>
        /// Shared by every pin and built by the first constructor, so changing pinSize afterwards
        /// does not reshape it.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath pinPath;

        /// <summary>
        /// Represents the pin's data type
        /// </summary>
        internal Type pinType;

        /// <summary>
        /// Represents a list of connected pins.
        /// </summary>
        internal Dictionary<int, NodeDesignerPin> connPins = new Dictionary<int, NodeDesignerPin>();
        /// <summary>
        /// Determines whether the pin is connected.
        /// </summary>
        internal bool isConnected = false;

        /// <summary>
        /// Initializes new instance of NodeDesignerPin.
        /// </summary>
        public NodeDesignerPin(NodeDesignerControl ndCont)
        {
            pos = new Point();
            designerControl = ndCont;
            node = designerControl.node;

            // Set through the field, not PinType, so info stays empty until PinType is given a
            // different type.
            pinType = typeof(NodeDesignerPin);

            UpdatePinBounds();

            if (pinPath == null)
            {
                // With pinSize 4 this is a triangle with its apex at (0, 4) and its base from (-5,
                // -4) to (5, -4), drawn around the pin position.
                pinPath = new System.Drawing.Drawing2D.GraphicsPath(new Point[] { new Point(0, pinSize), new Point(-pinSize - 1, -pinSize), new Point(pinSize + 1, -pinSize), new Point(0, pinSize) }, new byte[] { 1, 1, 1, 1 });
            }
        }
        /// <summary>
        /// Adds a pin to the connected pins list
        /// </summary>
        /// <param name="pin">Pin to add to the list</param>
        public void AddConnPin(NodeDesignerPin pin)
        {
            // Pins are keyed by id, so adding one twice, or another pin with the same id, leaves a
            // single entry.
            if (!connPins.ContainsKey(pin.id)) connPins.Add(pin.id, pin);
            isConnected = connPins.Count > 0;
        }
        /// <summary>
        /// Removes a pin from the connected pins list
        /// </summary>
        /// <param name="pin">Pin to remove from the list</param>
        public void RemoveConnPin(NodeDesignerPin pin)
        {
            if (connPins.ContainsKey(pin.id)) connPins.Remove(pin.id);
            isConnected = connPins.Count > 0;
        }
        /// <summary>
        /// Represents the pin's id.
        /// </summary>
        internal int id = 0;

        internal void UpdatePinBounds()
        {
            UpdatePinBounds(new Point());
        }

        /// <summary>
        /// Hit and highlight area, 14 by 14. Example: pos (20, 30) with no adjustment gives X 13, Y
        /// 24.
        /// </summary>
        internal void UpdatePinBounds(Point posAdjust)
        {
            int sz = 6;
            pinRect.X = pos.X - sz + posAdjust.X - 1;
            pinRect.Y = pos.Y - sz + posAdjust.Y;

            pinRect.Width = sz * 2 + 2;
            pinRect.Height = pinRect.Width;
        }
        /// <summary>
        /// Renders a pin instance.
        /// </summary>
        /// <param name="g">The graphics context.</param>
        public void Draw(Graphics g)
        {
            g.ResetTransform();
            // The highlight ring is drawn only for pins listed in the designer's
            // availableConnPins, 4 pixels above pinRect.
            if (isOutput)
            {
                g.TranslateTransform(0, -4);
                if (node.program.designer.availableConnPins.ContainsKey(id))
                {
                    g.FillEllipse(Brushes.DeepSkyBlue, pinRect);
                    g.DrawEllipse(Pens.DarkSlateBlue, pinRect);
                }
            }
            else
            {
                g.TranslateTransform(0, -4);
                if (node.program.designer.availableConnPins.ContainsKey(id))
                {
                    g.FillEllipse(Brushes.MediumSpringGreen, pinRect);
                    g.DrawEllipse(Pens.DarkSlateGray, pinRect);
                }
            }
            g.ResetTransform();
            // Returns with the transform still translated to pos.
            g.TranslateTransform(pos.X, pos.Y);
            if (isOutput)
            {
                g.FillPath(Brushes.LightBlue, pinPath);
            }
            else
            {
                g.FillPath(Brushes.SeaGreen, pinPath);
            }
            g.DrawPath(Pens.Black, pinPath);
        }
        /// <summary>
        /// Gets or sets the pin's data type.
        /// </summary>
        public Type PinType
        {
            get { return pinType; }
            // info is rebuilt only when the type actually changes; null shows as None.
            set { if (pinType != value)
                {
                    pinType = value;
                    if (pinType != null)
                    {
                        info = "<b>Type: </b>" + pinType.Name.Replace(pinType.Namespace + ".", "");
                    }
                    else
                    {
                        info = "<b>Type: </b> None";
                    }

                }
            }
        }
    }
}
