/*
 * Sorts objects of type T by one property picked at run time. Compare reads that property from
 * both objects by reflection and ranks nulls first. It then uses IComparable, then equality, then
 * string text, and negates the result for a descending direction. Set property and direction, by
 * the constructor or the setters, before sorting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace 天梯图软件.Code
{
    class ObjectPropertyCompare<T> : IComparer<T>
    {
        private PropertyDescriptor _property;
        public PropertyDescriptor property
        {
            get
            {
                return _property;
            }
            set
            {
                _property = value;
            }
        }
        private ListSortDirection _direction;
        public ListSortDirection direction
        {
            get {
                return _direction;
            }
            set {
                _direction = value;
            }
        }


        public ObjectPropertyCompare()
        {

        }
        public ObjectPropertyCompare(PropertyDescriptor prop, ListSortDirection direction)
        {
            _property = prop;
            _direction = direction;
        }

        //确定排序中两个对象同一属性的比较方法
        public int Compare(T x, T y)
        {
            // The property is looked up by name on each object's runtime type, so a null object or
            // a missing property ends in an exception.
            object xValue = x.GetType().GetProperty(property.Name).GetValue(x, null);
            object yValue = y.GetType().GetProperty(property.Name).GetValue(y, null);

            int returnValue;

            if (xValue == null && yValue == null)
            {
                returnValue = 0;
            }
            else if (xValue == null)
            {
                returnValue = -1;
            }
            else if (yValue == null)
            {
                returnValue = 1;
            }
            else if (xValue is IComparable)
            {
                returnValue = ((IComparable)xValue).CompareTo(yValue);
            }
            else if (xValue.Equals(yValue))
            {
                returnValue = 0;
            }
            else
            {
                returnValue = xValue.ToString().CompareTo(yValue.ToString());
            }
            if (direction == ListSortDirection.Ascending)
            {
                return returnValue;
            }
            else
            {
                // For example, a null x against y=5 gives -1, so descending returns 1 and nulls
                // sort last.
                return returnValue * -1;
            }
        }
    }
}
