/*
 * Carries the values bound to a query's ? placeholders. Each Parameter holds a name, value, type,
 * direction and optional size. Parameters keeps them in the order they were added, which is the
 * order DatabaseContext.ExecuteQueryDT binds them to the placeholders.
 */
using System.Collections.Generic;
using System.Data;

namespace ZalvoviaConnector.Classes
{
    #region Support Classes
    /// <summary>
    /// Parameter Class for Query Execution
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// When a constructor leaves a field out, the defaults are no value, size 0, Input
        /// direction and DbType.String.
        /// </summary>
        string _name = string.Empty;
        object _value = null;
        /// <summary>
        /// ExecuteQueryDT sets the ODBC parameter's size only when this is non-zero, so 0 leaves
        /// the size to the provider.
        /// </summary>
        int _size = 0;
        ParameterDirection _direction = ParameterDirection.Input;
        /// <summary>
        /// Constructors without a DbType keep String, so the two-argument constructor binds, for
        /// example, an int value with DbType.String.
        /// </summary>
        DbType _type = DbType.String;

        public Parameter(string name)
        {
            _name = name;
        }
        public Parameter(string name, object value)
        {
            _name = name;
            _value = value;
        }
        public Parameter(string name, DbType type, object value)
        {
            _name = name;
            _type = type;
            _value = value;
        }
        public Parameter(string name, DbType type, ParameterDirection direction, object value)
        {
            _name = name;
            _type = type;
            _direction = direction;
            _value = value;
        }
        public Parameter(string name, DbType type, int size, ParameterDirection direction, object value)
        {
            _name = name;
            _type = type;
            _size = size;
            _direction = direction;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }
        public ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
        public DbType Type
        {
            get { return _type; }
            set { _type = value; }
        }

    }

    /// <summary>
    /// Collection of parameters that a query may require
    /// </summary>
    public class Parameters : System.Collections.IEnumerable
    {
        /// <summary>
        /// This list's order is the binding order. Duplicates are kept, so adding the same name
        /// twice fills two placeholders.
        /// </summary>
        List<Parameter> _parameters = new List<Parameter>();
        public void Add(Parameter parameter)
        {
            _parameters.Add(parameter);
        }
        /// <summary>
        /// Returns the same object that was added, so Value, Type or Size set on it afterwards is
        /// what gets bound.
        /// </summary>
        public Parameter Add(string parameterName)
        {
            Parameter p = new Parameter(parameterName);
            Add(p);
            return p;
        }

        public void Clear()
        {
            _parameters.Clear();
        }

        /// <summary>
        /// The enumerator is non-generic, so ExecuteQueryDT's foreach names Parameter as the item
        /// type and each item is cast to it.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        public int Count
        {
            get { return _parameters.Count; }
        }

        /// <summary>
        /// Read-only by index; an index outside 0 to Count - 1 throws from the underlying List.
        /// </summary>
        public Parameter this[int index]
        {
            get { return _parameters[index]; }
        }

    }
#endregion
}
