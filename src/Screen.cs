/*
 * Holds a serializable name and label pair whose setters raise PropertyChanged only when the value
 * actually changes, comparing old and new with Equals.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class Screen : INotifyPropertyChanged
    {
        private string _name = "";
        private string _label = "";

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // The old value is kept so SetChanged can tell whether anything changed: setting
                // "Main" over "Main" raises nothing, while "Main" over null raises, and so does
                // null over "Main".
                string oldValue = _name;
                _name = value;
                SetChanged(_name, oldValue, "Name");
            }
        }

        [DataMember]
        public string Label
        {
            get { return _label; }
            set
            {
                string oldValue = _label;
                _label = value;
                SetChanged(_label, oldValue, "Label");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Going from null to null gives no event. Going from null to a value, or from a value to a
        /// different value, does give one.
        /// </summary>
        private void SetChanged(object newValue, object oldValue, string prop)
        {
            if (oldValue == null && newValue == null)
            {
                return;
            }
            if (oldValue == null || !oldValue.Equals(newValue))
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

    }
}
