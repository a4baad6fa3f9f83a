/*
 * Wraps arbitrary objects so their public members can be browsed through a TypeConverter. Wrap
 * leaves null, enums, primitives and System.* values as they are, and puts everything else in a
 * WrappedObject. The converter for WrappedObject returns one descriptor per array element, or per
 * public instance property and field. Each descriptor's GetValue wraps the value it reads, so
 * nested objects are expanded only when asked for, and WrapType reports the matching type for that
 * value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace SydeLio {
    [TypeConverter(typeof(WrappedObjectWithFieldsConverter))]
    class WrappedObject {
        private object _target;
        private string _tostr;
        public WrappedObject(object target) {
            this._target = target;
        }

        public object Target {
            get { return this._target; }
        }

        /// <summary>
        /// The text is computed once and cached. When the target's ToString starts with its full
        /// type name, as the default Object.ToString does, the text becomes empty, or for an array
        /// its length in parentheses; a three-element array of a non-System type shows "(3)".
        /// </summary>
        public override string ToString() {
            if(this._tostr == null) {
                string s = this._target.ToString();
                if(s.StartsWith(this._target.GetType().FullName)) {
                    s = "";
                    Array arr = this._target as Array;
                    if(arr != null) {
                        s = "(" + arr.Length.ToString() + ")";
                    }
                }
                this._tostr = s;
            }
            return this._tostr;
        }

        public static Type WrapType(Type type) {
            if(type.IsEnum) {
                return type;
            }
            // This also covers arrays of System types, since an array's full name starts with its
            // element type's namespace, as in System.Int32[].
            if(type.FullName.StartsWith("System.")) {
                return type;
            }
            return typeof(WrappedObject);
        }

        public static object Wrap(object obj) {
            if(obj == null) return null;
            if(obj is Enum) {
                return obj;
            }
            if(obj.GetType().IsPrimitive) {
                return obj;
            }
            if(obj.GetType().FullName.StartsWith("System.")) {
                return obj;
            }
            return new WrappedObject(obj);
        }
    }

    class WrappedObjectWithFieldsConverter : TypeConverter {
        /// <summary>
        /// Descriptors are computed once per type and reused; arrays bypass the cache because their
        /// element count varies.
        /// </summary>
        static Dictionary<Type, PropertyDescriptor[]> _cache = new Dictionary<Type, PropertyDescriptor[]>();
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
            object target = ((WrappedObject)value).Target;
            Type type = target.GetType();
            if(target is Array) {
                Array arr = (Array)target;
                PropertyDescriptor[] pds = new PropertyDescriptor[arr.Length];
                for(int i = 0; i < arr.Length; i++) {
                    pds[i] = new WrappedObjectArrayItemDesc(type, i);
                }
                return new PropertyDescriptorCollection(pds);
            }
            return new PropertyDescriptorCollection(GetDescriptors(type));
        }

        private static PropertyDescriptor[] GetDescriptors(Type type) {
            PropertyDescriptor[] res;
            if(_cache.TryGetValue(type, out res)) {
                return res;
            }
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (PropertyInfo info in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
                // Indexers are skipped because they need arguments to read; properties come before
                // fields in the result.
                if(info.GetIndexParameters().Length == 0) {
                    list.Add(new WrappedObjectPropertyDesc(info));
                }
            }
            foreach (FieldInfo info in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                list.Add(new WrappedObjectFieldDesc(info));
            }
            res = list.ToArray();
            _cache.Add(type, res);
            return res;
        }


        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return true;
        }
    }

    abstract class WrappedObjectDescBase : PropertyDescriptor {
        /// <summary>
        /// Descriptors carry only a name; their component type is WrappedObject, and their values
        /// can be neither reset nor serialized.
        /// </summary>
        public WrappedObjectDescBase(string name)
            : base(name, null) {
        }
        public override Type ComponentType {
            get { return typeof(WrappedObject); }
        }

        public override bool CanResetValue(object component) {
            return false;
        }

        public override void ResetValue(object component) {
        }

        public override bool ShouldSerializeValue(object component) {
            return false;
        }
    }

    class WrappedObjectArrayItemDesc : WrappedObjectDescBase {
        private Type _arrtype;
        private int _index;
        public WrappedObjectArrayItemDesc(Type arrtype, int index)
            : base("[" + index + "]") {
            this._arrtype = arrtype;
            this._index = index;
        }

        public override bool IsReadOnly {
            get { return true; }
        }

        public override Type PropertyType {
            get { return WrappedObject.WrapType(_arrtype); }
        }

        public override object GetValue(object component) {
            WrappedObject w = (WrappedObject)component;
            Array arr = w.Target as Array;
            if(arr.Rank == 1) {
                return WrappedObject.Wrap(arr.GetValue(_index));
            }
            // For more than one dimension, the flat index is split row-major, with the last
            // dimension varying fastest, and each lower bound is added. In a 2×3 zero-based array,
            // index 4 gives 4 % 3 = 1 with 1 left, then 1 % 2 = 1, so it reads element [1,1].
            int[] idx = new int[arr.Rank];
            int rem = _index;
            for(int d = arr.Rank - 1; d >= 0; d--) {
                int len = arr.GetLength(d);
                idx[d] = arr.GetLowerBound(d) + rem % len;
                rem /= len;
            }
            return WrappedObject.Wrap(arr.GetValue(idx));
        }

        public override void SetValue(object component, object value) {
        }
    }

    class WrappedObjectPropertyDesc : WrappedObjectDescBase {
        private PropertyInfo _info;
        public WrappedObjectPropertyDesc(PropertyInfo info)
            : base(info.Name) {
            this._info = info;
        }

        public override bool IsReadOnly {
            // A property without a setter is read-only.
            get { return !this._info.CanWrite; }
        }

        public override Type PropertyType {
            get { return WrappedObject.WrapType(_info.PropertyType); }
        }

        public override object GetValue(object component) {
            WrappedObject w = (WrappedObject)component;
            return WrappedObject.Wrap(this._info.GetValue(w.Target, null));
        }

        public override void SetValue(object component, object value) {
            WrappedObject w = (WrappedObject)component;
            // The value is written to the target as given, with no conversion, so it must already
            // match the property type.
            this._info.SetValue(w.Target, value, null);
        }
    }

    class WrappedObjectFieldDesc : WrappedObjectDescBase {
        private FieldInfo _info;
        public WrappedObjectFieldDesc(FieldInfo info)
            : base(info.Name) {
            this._info = info;
        }

        public override bool IsReadOnly {
            get { return false; }
        }

        public override Type PropertyType {
            get { return WrappedObject.WrapType(_info.FieldType); }
        }

        public override object GetValue(object component) {
            WrappedObject w = (WrappedObject)component;
            return WrappedObject.Wrap(this._info.GetValue(w.Target));
        }

        public override void SetValue(object component, object value) {
            WrappedObject w = (WrappedObject)component;
            // Writes straight to the target's field, with no conversion.
            this._info.SetValue(w.Target, value);
        }
    }
}
