/*
 * Pairs a text label with an integer index as serializable data contract members. Every setter
 * raises PropertyChanged through SetChanged, even when the new value equals the old one.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class IndexEntry : INotifyPropertyChanged
    {
        /// <summary>
        /// No initializer is given, so the label starts as null and the index as 0.
        /// </summary>
        private string _label;
        private int _index;

        [DataMember]
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                SetChanged("Label");
            }
        }

        [DataMember]
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                SetChanged("Index");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

    }
}
