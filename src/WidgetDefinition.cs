/*
 * Names a widget type by key and label as serializable data contract members, and the Key and
 * Label setters raise PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class WidgetDefinition : INotifyPropertyChanged
    {
        private string _key;
        private string _label;

        [DataMember]
        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                SetChanged("Key");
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

        public WidgetDefinition(string key, string label)
        {
            // The fields are set directly, so no change event is raised; GlobalSettings builds its
            // standard list this way.
            _key = key;
            _label = label;
        }

        public WidgetDefinition(string key)
        {
            // The label stays null with this constructor.
            Key = key;
        }

        public WidgetDefinition()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

    }
}
