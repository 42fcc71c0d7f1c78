using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Plugins.Operators {
    /// <summary>
    /// A node that computes its Result from one input Value.
    /// </summary>
    public abstract class ValueOperatorNodeBase<T> : Node {
        protected internal T cvalue;
        protected internal T result;

        protected ValueOperatorNodeBase(Program program)
            : base(program) {
        }

        protected internal abstract T ComputeResult();

        /// <summary>
        /// Every write recomputes Result and notifies, even when the value is unchanged.
        /// </summary>
        [NodePropertyPin(NodePinDirection.Input)]
        public T Value {
            get {
                return cvalue;
            }
            set {
                cvalue = value;
                result = ComputeResult();
                NotifyPropertyChange("Result");
            }
        }

        /// <summary>
        /// Read-only: Result changes only through a write to Value.
        /// </summary>
        [NodePropertyPin(NodePinDirection.Output)]
        public T Result {
            get {
                return result;
            }
        }
    }

    /// <summary>
    /// A node that computes its Result from two input values.
    /// </summary>
    public abstract class ValuesOperatorNodeBase<T> : Node {
        /// <summary>
        /// Each input write recomputes using the other input's current value. Until both are
        /// written, one side is still default(T).
        /// </summary>
        protected internal T value1;
        protected internal T value2;
        T result;

        protected ValuesOperatorNodeBase(Program program)
            : base(program) {
        }

        protected internal abstract T ComputeResult();

        [NodePropertyPin(NodePinDirection.Input)]
        public T Value1 {
            get {
                return value1;
            }
            set {
                value1 = value;
                Result = ComputeResult();
            }
        }

        [NodePropertyPin(NodePinDirection.Input)]
        public T Value2 {
            get {
                return value2;
            }
            set {
                value2 = value;
                Result = ComputeResult();
            }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        public T Result {
            get {
                return result;
            }
            // Every assignment raises the Result notification, whether or not the value differs.
            protected set {
                result = value;
                NotifyPropertyChange("Result");
            }
        }
    }
}
