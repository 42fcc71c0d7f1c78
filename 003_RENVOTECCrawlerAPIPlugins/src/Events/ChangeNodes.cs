/*
 * Nodes that turn a stream of values pushed into an input pin into a one-shot output event.
 * ChangeNodeBase<T> keeps the last accepted value in currValue. Each write to Value asks the
 * subclass's CompareValueChanged whether the new value counts as a change, and only then stores it
 * and pulses OnChange. The subclasses differ only in their comparison and in the starting value of
 * currValue, which decides whether the very first push fires.
 */
using System;
using Skybound.Gecko;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins.Events
{
    // ============================================================================================
    public abstract class ChangeNodeBase<T> : Node
    {
        /// <summary>
        /// Holds the last value accepted as a change. Subclasses read it, and may reset it, inside
        /// CompareValueChanged; the boolean node also seeds it when a pin is connected.
        /// </summary>
        protected internal T currValue;
        
        public ChangeNodeBase(Program program) : base(program)
        {
            Name = "Change";
        }

        public override void CreateDesigner()
        {
            base.CreateDesigner();
            designer.Control.BackColor = System.Drawing.Color.DarkRed;
        }

        /// <summary>
        /// Returns true when val should count as a change. It is called before currValue is
        /// updated, so currValue still holds the previous value during the call.
        /// </summary>
        public abstract bool CompareValueChanged(T val);

        private bool onChange = false;

        [NodePropertyPin(NodePinDirection.Input)]
        public T Value
        {
            get { return currValue; }
            // A rejected value is dropped without touching currValue. For example, the int node
            // given 4, 4, 7 fires twice: on the first 4 (changed from the initial 0) and on 7.
            set 
            {
                if (CompareValueChanged(value))
                {
                    currValue = value;
                    OnChange = true;
                }
            }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public bool OnChange
        {
            get { return onChange; }
            // Pulse: onChange is true only while NotifyPropertyChange runs, so anything reading
            // OnChange during that notification sees true and any later read sees false. Assigning
            // false does nothing.
            internal set 
            {
                if (value)
                {
                    onChange = true;
                    NotifyPropertyChange("OnChange");
                    onChange = false;
                }
            }
        }
    }

    #region Boolean
    // ==========================================
    [NodeInfo(
        "Change (Boolean)",
        typeof(ChangeBooleanValue),
        Category="Events",
        Description="Detect boolean changed...",
        DefaultWidth=70, DefaultHeight=40, LockHeight=true
    )]
    public class ChangeBooleanValue : ChangeNodeBase<bool>
    {
        /// <summary>
        /// Starts from false with TrueOnly on, so by default the node fires only on rising edges.
        /// </summary>
        public ChangeBooleanValue(Program program) : base(program)
        {
            currValue = false;
            TrueOnly = true;
        }

        /// <summary>
        /// When a source is wired to an input pin, its current value is read through reflection and
        /// passed through BoolFromDBNull, which seeds currValue so the connection itself is not a
        /// change. A source already at true will not fire until it drops to false and rises again.
        /// </summary>
        public override void OnInputPinConnected(string name)
        {
            base.OnInputPinConnected(name);
            if (inPropConns.ContainsKey(name))
            {
                NodeConnectionProperty connection = inPropConns[name];
                currValue = API.Utils.Null.BoolFromDBNull(connection.sourcePropInfo.GetValue(connection.source));
            }
        }

        /// <summary>
        /// Serialized with the node; it chooses between rising-edge-only and any-edge detection in
        /// CompareValueChanged.
        /// </summary>
        private bool trueOnly;
        [NodeSerializeProperty]
        public bool TrueOnly
        {
            get { return trueOnly; }
            set { trueOnly = value; }
        }

        /// <summary>
        /// With TrueOnly set, a false input resets currValue to false and never fires, and a true
        /// input fires only if currValue was false. For example, the inputs false, true, true,
        /// false, true fire on the second and fifth. Without TrueOnly, every flip fires, in both
        /// directions.
        /// </summary>
        public override bool CompareValueChanged(bool val)
        {
            if (TrueOnly)
            {
                if (val)
                {
                    if (currValue) return false;
                }
                else
                {
                    currValue = false;
                    return false;
                }
            }
            return (currValue != val);
        }
    }
    #endregion
    #region Float
    // ==========================================
    [NodeInfo(
        "Change (Float)",
        typeof(ChangeFloatNode),
        Category = "Events",
        Description = "Detect value change...",
        DefaultWidth = 70, DefaultHeight = 40, LockHeight = true
    )]
    public class ChangeFloatNode : ChangeNodeBase<float>
    {
        public ChangeFloatNode(Program program) : base(program) { }

        /// <summary>
        /// Uses plain != on floats: 0.1f followed by 0.1f does not fire, but NaN never equals NaN,
        /// so a NaN input counts as a change on every push. currValue starts at 0, so a first push
        /// of 0 is silent.
        /// </summary>
        public override bool CompareValueChanged(float val) 
        {
            return (currValue != val);
        }
    }
    #endregion
    #region String
    // ==========================================
    [NodeInfo(
        "Change (String)",
        typeof(ChangeStringNode),
        Category = "Events",
        Description = "Detect string change...",
        DefaultWidth=70, DefaultHeight=40, LockHeight=true
    )]
    public class ChangeStringNode : ChangeNodeBase<string>
    {
        /// <summary>
        /// currValue starts as the empty string, so a first push of "" does not fire while a first
        /// push of null does.
        /// </summary>
        public ChangeStringNode(Program program)
            : base(program)
        {
            Name = "Change";
            currValue = "";
        }

        /// <summary>
        /// Null to null is no change, and null paired with non-null in either order is a change. A
        /// length difference fires without comparing characters, and equal-length strings fall back
        /// to string ==, which compares contents rather than references.
        /// </summary>
        public override bool CompareValueChanged(string val)
        {
            if (val == null)
            {
                if (currValue == null) return false; else return true;
            }
            else
            {
                if (currValue == null || currValue.Length != val.Length) return true;
                return (currValue != val);
            }
        }
    }
    #endregion
    #region Int
    // ==========================================
    [NodeInfo(
        "Change (Integer)",
        typeof(ChangeIntNode),
        Category="Events",
        Description="Detect value change...",
        DefaultWidth=70, DefaultHeight=40, LockHeight=true
    )]
    public class ChangeIntNode : ChangeNodeBase<int>
    {
        public ChangeIntNode(Program program) : base(program) { }

        /// <summary>
        /// currValue defaults to 0, so a first push of 0 does not fire.
        /// </summary>
        public override bool CompareValueChanged(int val)
        {
            return (currValue != val);
        }
    }
    #endregion
    #region Value
    // ==========================================
    [NodeInfo(
        "Change (Value)",
        typeof(ChangeValueNode),
        Category = "Events",
        Description = "Detect value change...",
        DefaultWidth = 70, DefaultHeight= 40, LockHeight = true
    )]
    public class ChangeValueNode : ChangeNodeBase<object>
    {
        public ChangeValueNode(Program program) : base(program) { }

        /// <summary>
        /// Static object.Equals returns true for two nulls and false when exactly one side is null;
        /// otherwise it calls the first value's Equals. So boxed ints 5 and 5 compare equal, while
        /// two distinct instances of a type without an Equals override compare unequal.
        /// </summary>
        public override bool CompareValueChanged(object val)
        { 
            return !Equals(currValue, val); // != compared the boxes, so every push of an equal value fired
        }
    }
    #endregion
}
