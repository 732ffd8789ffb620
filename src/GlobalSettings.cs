/*
 * Keeps the program-wide settings: on/off state, three alarm state colors, log level, update rates
 * and trend duration, plus the chosen alarm columns and custom widgets, with most setters raising
 * PropertyChanged. The static constructor builds three static lists once, holding the standard
 * widgets, every known alarm column and the default column choice, and all instances share them.
 * Each instance starts with the default columns, and AlarmAvailableColumns is worked out from the
 * full list minus the chosen ones on every read. Changes inside the two collections come out as
 * property change events for the collection properties, and each serialization increments Version.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Collections.Specialized;

namespace MobileAccessConfiguration
{
    public class GlobalSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Every known column in a fixed order. AlarmAvailableColumns walks this list, so its
        /// results keep this order.
        /// </summary>
        private static ObservableCollection<AlarmColumn> _allAlarmColumns = new ObservableCollection<AlarmColumn>();
        /// <summary>
        /// The columns each new instance starts with.
        /// </summary>
        private static ObservableCollection<AlarmColumn> _defaultAlarmColumns = new ObservableCollection<AlarmColumn>();

        /// <summary>
        /// Order matters: the "none" entry at index 0 is what ProcessValue.WidgetDefinition returns
        /// for a key it can't find.
        /// </summary>
        private static List<WidgetDefinition> _standardWidgets = new List<WidgetDefinition>();

        private int _version = 0;
        private bool _enable = false;
        private Color _activeColor = Color.FromRgb(255, 0, 0);
        private Color _ackedColor = Color.FromRgb(0, 128, 68);
        private Color _normColor = Color.FromRgb(0, 0, 255);
        private int _alarmUpdateRate = 1000;
        private int _logLevel = 1;
        private int _trendDuration = 60;
        private int _trendUpdateRate = 1000;
        private int _processValuesUpdateRate = 1000;

        private ObservableCollection<WidgetDefinition> _customWidgets = null;

        static GlobalSettings()
        {
            _standardWidgets.Add(new WidgetDefinition("none", "None"));
            _standardWidgets.Add(new WidgetDefinition("gauge_1", "Circular Gauge"));
            _standardWidgets.Add(new WidgetDefinition("gauge_2", "Semi-Circular Gauge"));
            _standardWidgets.Add(new WidgetDefinition("gauge_3", "Horizontal Gauge"));
            _standardWidgets.Add(new WidgetDefinition("switch_1", "Switch"));
            _standardWidgets.Add(new WidgetDefinition("text_1", "Text Box"));

            _allAlarmColumns.Add(new AlarmColumn("ackReq", "Ack Required"));
            _allAlarmColumns.Add(new AlarmColumn("ackTime", "Ack Time"));
            _allAlarmColumns.Add(new AlarmColumn("startTime", "Activation Time"));
            _allAlarmColumns.Add(new AlarmColumn("comment", "Comment"));
            _allAlarmColumns.Add(new AlarmColumn("eventTime", "Event Time"));
            _allAlarmColumns.Add(new AlarmColumn("group", "Group"));
            _allAlarmColumns.Add(new AlarmColumn("message", "Message"));
            _allAlarmColumns.Add(new AlarmColumn("stopTime", "Norm Time"));
            _allAlarmColumns.Add(new AlarmColumn("previousValue", "Previous"));
            _allAlarmColumns.Add(new AlarmColumn("priority", "Priority"));
            _allAlarmColumns.Add(new AlarmColumn("selection", "Selection"));
            _allAlarmColumns.Add(new AlarmColumn("state", "State"));
            _allAlarmColumns.Add(new AlarmColumn("station", "Station"));
            _allAlarmColumns.Add(new AlarmColumn("tagName", "Tag Name"));
            _allAlarmColumns.Add(new AlarmColumn("type", "Type"));
            _allAlarmColumns.Add(new AlarmColumn("user", "User"));
            _allAlarmColumns.Add(new AlarmColumn("value", "Value"));

            _defaultAlarmColumns.Add(new AlarmColumn("startTime", "Activation Time"));
            _defaultAlarmColumns.Add(new AlarmColumn("tagName", "Tag Name"));
            _defaultAlarmColumns.Add(new AlarmColumn("message", "Message"));
        }

        public GlobalSettings()
        {
            // The same AlarmColumn objects from the static default list are added, not copies, so
            // a property change on one is seen by every instance holding it. Reading AlarmColumns
            // here first creates the collection and hooks its change handler.
            foreach (AlarmColumn item in _defaultAlarmColumns)
            {
                AlarmColumns.Add(item);
            }
        }

        [OnSerializing]
        internal void Serializing(StreamingContext context)
        {
            // Runs before each serialization, so the written Version is one higher than before: 3
            // is saved as 4, and the value in memory stays 4 afterwards.
            _version++;
        }


        [DataMember]
        public int Version
        {
            get { return _version; }
            // Unlike most setters here, this one raises no change event.
            set
            {
                _version = value;
            }
        }


        [DataMember]
        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                SetChanged("Enable");
            }
        }

        /// <summary>
        /// An auto-property, so changing it raises no PropertyChanged.
        /// </summary>
        [DataMember]
        public bool UseGroupColor { get; set; }

        [DataMember]
        public Color ActiveColor
        {
            get { return _activeColor; }
            set
            {
                _activeColor = value;
                SetChanged("ActiveColor");
            }
        }

        public string ActiveColorHexCode
        {
            // Gives #RRGGBB without the alpha pair; the default red becomes "#FF0000".
            get { return UtilFunctions.ToHTMLHex(_activeColor); }
            set 
            {
            }
        }

        [DataMember]
        public Color AckedColor
        {
            get { return _ackedColor; }
            set
            {
                _ackedColor = value;
                SetChanged("AckedColor");
            }
        }

        public string AckedColorHexCode
        {
            get { return UtilFunctions.ToHTMLHex(_ackedColor); }
            set
            {
            }
        }

        [DataMember]
        public Color NormColor
        {
            get { return _normColor; }
            set
            {
                _normColor = value;
                SetChanged("NormColor");
            }
        }

        public string NormColorHexCode
        {
            get { return UtilFunctions.ToHTMLHex(_normColor); }
            set
            {
            }
        }


        [DataMember]
        public int LogLevel
        {
            get { return _logLevel; }
            set
            {
                _logLevel = value;
                SetChanged("LogLevel");
            }
        }

        [DataMember]
        public int TrendDuration
        {
            get { return _trendDuration; }
            set
            {
                _trendDuration = value;
                SetChanged("TrendDuration");
            }
        }

        [DataMember]
        public int AlarmUpdateRate
        {
            get { return _alarmUpdateRate; }
            set
            {
                _alarmUpdateRate = value;
                SetChanged("AlarmUpdateRate");
            }
        }

        [DataMember]
        public int TrendUpdateRate
        {
            get { return _trendUpdateRate; }
            set
            {
                _trendUpdateRate = value;
                SetChanged("TrendUpdateRate");
            }
        }

        [DataMember]
        public int ProcessValuesUpdateRate
        {
            get { return _processValuesUpdateRate; }
            set
            {
                _processValuesUpdateRate = value;
                SetChanged("ProcessValuesUpdateRate");
            }
        }

        [DataMember]
        public ObservableCollection<WidgetDefinition> CustomWidgets
        {
            get 
            {
                // The collection is created on first read with the handler attached, so widgets
                // added later get hooked.
                if (_customWidgets == null)
                {
                    _customWidgets = new ObservableCollection<WidgetDefinition>();
                    _customWidgets.CollectionChanged += new NotifyCollectionChangedEventHandler(_customWidgets_CollectionChanged);
                }
                return _customWidgets; 
            }
            set
            {
                _customWidgets = value;
                // The setter assumes a non-null collection. Items already in it are hooked here,
                // because the CollectionChanged handler only sees items added later.
                _customWidgets.CollectionChanged += new NotifyCollectionChangedEventHandler(_customWidgets_CollectionChanged);
                foreach (WidgetDefinition w in _customWidgets)
                    w.PropertyChanged += new PropertyChangedEventHandler(_customWidgets_PropertyChanged);
                SetChanged("CustomWidgets");
            }
        }

        void _customWidgets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset and Remove actions carry no NewItems, yet they still reach the SetChanged call
            // below.
            if (e.NewItems != null)
            {
                foreach (object newItem in e.NewItems)
                {
                    // An item that doesn't implement INotifyPropertyChanged, or a null entry,
                    // gives null from the as cast and is skipped.
                    INotifyPropertyChanged widgetDefinition = newItem as INotifyPropertyChanged;
                    if (widgetDefinition != null)
                    {
                        widgetDefinition.PropertyChanged += new PropertyChangedEventHandler(_customWidgets_PropertyChanged);
                    }
                }
            }
            SetChanged("CustomWidgets");
        }

        void _customWidgets_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change inside one widget is reported as a change of the whole
            // CustomWidgets collection, and the property name in e is dropped.
            SetChanged("CustomWidgets");
        }

        public static List<WidgetDefinition> StandardWidgets
        {
            // Returns the shared list itself, so a caller that changes it changes it for every
            // instance and for ProcessValue's lookup.
            get { return _standardWidgets; }
        }

        [DataMember]
        public ObservableCollection<AlarmColumn> AlarmColumns
        {
            get
            {
                // The constructor reaches this branch first, so the default columns go into a
                // collection that already has the handler.
                if (_alarmColumns == null)
                {
                    _alarmColumns = new ObservableCollection<AlarmColumn>();
                    _alarmColumns.CollectionChanged += new NotifyCollectionChangedEventHandler(_alarmColumns_CollectionChanged);
                }
                return _alarmColumns; 
            }
            set
            {
                // Replacing the collection drops the columns the constructor put in the old one. A
                // null value throws at the next line.
                _alarmColumns = value;
                _alarmColumns.CollectionChanged += new NotifyCollectionChangedEventHandler(_alarmColumns_CollectionChanged);
                // The handler is called directly with null arguments to raise both notifications
                // for the new collection; it never reads its arguments.
                _alarmColumns_CollectionChanged(null, null);
            }
        }

        ObservableCollection<AlarmColumn> _alarmColumns = null;

        void _alarmColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // AlarmAvailableColumns has no backing field, so each column change also announces it,
            // and readers then fetch the fresh list.
            SetChanged("AlarmColumns");
            SetChanged("AlarmAvailableColumns");
        }

        public ObservableCollection<AlarmColumn> AlarmAvailableColumns
        {
            get 
            {
                // A fresh collection is built on every read, and adding to or removing from it
                // changes nothing here. With the three default columns chosen, the 17 known
                // columns yield 14.
                ObservableCollection<AlarmColumn> availableColumns = new ObservableCollection<AlarmColumn>();
                foreach (AlarmColumn col in _allAlarmColumns)
                {
                    // Contains uses AlarmColumn.Equals, so a chosen column matches by name
                    // ignoring case even when it is a different instance.
                    if (!AlarmColumns.Contains(col))
                        availableColumns.Add(col);
                }
                return availableColumns; 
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
