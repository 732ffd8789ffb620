/*
 * Names one alarm list column by an identifier and a display label, and each setter raises
 * PropertyChanged through SetChanged. Two columns are equal when their names match ignoring case.
 * Collection lookups such as Contains therefore find a column by name rather than by instance.
 */
using System.ComponentModel;
using System.Runtime.Serialization;


namespace MobileAccessConfiguration
{
    [DataContract]
    public class AlarmColumn : INotifyPropertyChanged
    {
        private string _name = "";
        private string _label = "";

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                SetChanged("Name");
            }
        }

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

        /// <summary>
        /// Assigning through the properties raises change events, though no handler can be attached
        /// yet at this point.
        /// </summary>
        public AlarmColumn(string name, string label)
        {
            Name = name;
            Label = label;
        }

        public AlarmColumn()
        {

        }

        /// <summary>
        /// The string form is the label, not the name.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is AlarmColumn))
                return false;

            AlarmColumn test = obj as AlarmColumn;

            // string.Compare with ignoreCase true uses the current culture, so "TagName" equals
            // "tagName" and the label plays no part. Null names compare without throwing.
            return string.Compare(test.Name, Name, true) == 0;
        }

        /// <summary>
        /// The hash comes from the name, compared as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return System.StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name ?? "");
        }
            
        public event PropertyChangedEventHandler PropertyChanged;

        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

    }
}
