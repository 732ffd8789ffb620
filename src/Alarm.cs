/*
 * Holds one alarm filter setting as serializable data contract members, and each setter raises
 * PropertyChanged on every assignment. CheckGroup reads the group filter text and turns it into
 * inclusive numeric ranges. It keeps those ranges until GroupFilter is set again, then tests a
 * group number against them.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class Alarm : INotifyPropertyChanged
    {
        private string _groupFilter = "";
        /// <summary>
        /// The priority span defaults to 0 through 255.
        /// </summary>
        private int _priorityTo = 255;
        private int _priorityFrom = 0;
        private string _selectionFilter = "";
        private Boolean _onlyProcessValues = false;

        /// <summary>
        /// Parsed form of the group filter, built on the first CheckGroup call after GroupFilter is
        /// set; each entry holds a low and high bound.
        /// </summary>
        private List<List<uint>> _groupFilterArray = null;

        [DataMember]
        public string SelectionFilter
        {
            get
            {
                // A null stored value reads back as an empty string, so callers never get null
                // from this getter.
                if (_selectionFilter != null)
                    return _selectionFilter;
                return "";
            }
            set
            {
                _selectionFilter = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectionFilter"));
            }
        }

        [DataMember]
        public int PriorityFrom
        {
            get { return _priorityFrom; }
            set
            {
                _priorityFrom = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("PriorityFrom"));
            }
        }

        [DataMember]
        public int PriorityTo
        {
            get { return _priorityTo; }
            set
            {
                _priorityTo = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("PriorityTo"));
            }
        }        

        [DataMember]
        public string GroupFilter
        {
            // CheckGroup reads the field and not this getter, so a null filter takes its own
            // shortcut there; an empty string still accepts every group.
            get { if (_groupFilter != null)
                    return _groupFilter;
                return "";
            }
            set
            {
                _groupFilter = value;
                // Clearing the cached ranges makes the next CheckGroup call parse the new text;
                // without this the old ranges would keep being used.
                _groupFilterArray = null;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("GroupFilter"));
            }
        }

        [DataMember]
        public Boolean OnlyProcessValues
        {
            get { 
                return _onlyProcessValues;
            }
            set
            {
                _onlyProcessValues = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("OnlyProcessValues"));
            }
        }

        public bool CheckGroup(uint group)
        {
            // A null filter accepts every group without parsing anything.
            if (_groupFilter == null)
                return true;

            if(_groupFilterArray == null)
            {
                _groupFilterArray = new List<List<uint>>();

                // Entries are split on ';' and the bounds within an entry on '-'. For "1-5; 10"
                // this builds the ranges [1,5] and [10,10].
                foreach (string item in _groupFilter.Split(';'))
                {
                    List<uint> element = new List<uint>();
                    foreach (string piece in item.Split('-'))
                    {
                        string value = piece.Trim();
                        // Blank pieces are skipped, so "-5" and "5-" each give one bound.
                        // Convert.ToUInt32 throws on non-numeric text or on values outside the
                        // uint range, and that exception leaves CheckGroup.
                        if (value.Length > 0)
                            element.Add(Convert.ToUInt32(value));
                    }
                    if (element.Count != 0)
                    {
                        // A lone number becomes a one-value range by repeating it as the upper
                        // bound. With three or more bounds, as in "1-2-3", only the first two are
                        // used.
                        if (element.Count == 1)
                        {
                            element.Add(element[0]);
                        }

                        _groupFilterArray.Add(element);
                    }
                }
            }

            // An empty or all-blank filter such as "" or " ; " parses to no ranges and accepts
            // every group.
            if (_groupFilterArray.Count == 0)
                return true;

            foreach (List<uint> item in _groupFilterArray)
            {
                // Bounds are inclusive and the first number must be the lower one, so "5-1"
                // matches nothing. With [1,5] and [10,10], group 7 fails both ranges and gets
                // false, while group 10 gets true.
                if ( group >= item[0] && group <= item[1])
                    return true;
            }

            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
