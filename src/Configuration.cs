/*
 * Holds the whole configuration, global settings plus one root area tree, and reads and writes it
 * as XML with DataContractSerializer. Changes from the settings object raise "GlobalSettings", and
 * changes from the root area, including ones bubbled up from nested child areas, raise "Areas". A
 * single PropertyChanged subscriber here therefore sees edits anywhere in the model. Save and Load
 * are static and open and close their own streams on each call.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml;
using System.Collections.Specialized;

namespace MobileAccessConfiguration
{
    /// <summary>
    /// None is 0 and later members count up by one, so AnalogGauge_1 is 1 and GlossyHorizontalGauge
    /// is 9.
    /// </summary>
    public enum ContentTypeValue
    {
        None = 0,
        AnalogGauge_1,
        AnalogGauge_2,
        AnalogGauge_3,
        AnalogGauge_4,
        AnalogGauge_5,
        AnalogGauge_6,
        GlossyCircularGauge,
        GlossySemiCircularGauge,
        GlossyHorizontalGauge
    }

    [DataContract]
    public class Configuration : INotifyPropertyChanged
    {
        AreaNode _rootArea;
        GlobalSettings _globalSettings;

        [DataMember]
        public GlobalSettings GlobalSettings
        {
            get
            {
                if (_globalSettings == null)
                {
                    _globalSettings = new GlobalSettings();
                    _globalSettings.PropertyChanged += _globalSettings_PropertyChanged;
                }
                return _globalSettings;
            }
            // Assigning null throws NullReferenceException when the handler is attached.
            set
            {
                _globalSettings = value;
                _globalSettings.PropertyChanged += _globalSettings_PropertyChanged;
            }
        }

        void _globalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("GlobalSettings");
        }

        [OnDeserialized()] 
        internal void OnDeserializedMethod(StreamingContext context) 
        {
        }

        [DataMember]
        public AreaNode RootArea
        {
            get 
            {
                // A fresh root is named and labelled "Main" and starts expanded and selected.
                if (_rootArea == null)
                {
                    _rootArea = new AreaNode();
                    _rootArea.Name = "Main";
                    _rootArea.Label = "Main";
                    _rootArea.IsExpanded = true;
                    _rootArea.IsSelected = true;
                    _rootArea.PropertyChanged += _area_PropertyChanged;
                }
                return _rootArea;
            }
            set
            {
                // Subscribes the assigned root, so edits anywhere in a loaded tree raise "Areas"
                // here.
                _rootArea = value;
                _rootArea.PropertyChanged += _area_PropertyChanged;
            }
        }

        void _areas_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if( e.NewItems != null )
            {
                foreach( var item in e.NewItems )
                {
                    INotifyPropertyChanged npc = item as INotifyPropertyChanged;
                    if( npc != null )
                        npc.PropertyChanged += _area_PropertyChanged;	
                }
            }
            SetChanged("Areas");
        }

        void _area_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Areas");
        }

        public Configuration()
        {
        }

        public static void Save(string path, Configuration config)
        {
            XmlDictionaryWriter xdw = null;
            System.IO.FileStream fs = null;
            try
            {
                // FileMode.Create truncates an existing file, so the whole configuration is
                // rewritten each time.
                fs = new System.IO.FileStream(path, System.IO.FileMode.Create);
                xdw = XmlDictionaryWriter.CreateTextWriter(fs);
                DataContractSerializer serializer = new DataContractSerializer(typeof(Configuration));
                serializer.WriteObject(xdw, config);
            }
            finally
            {
                // The writer is closed before the stream so buffered XML is flushed into the file
                // first.
                if (xdw != null)
                    xdw.Close();
                if (fs != null)
                    fs.Close();
            }
        }
        public static Configuration Load(string path)
        {
            XmlDictionaryReader xdr = null;
            System.IO.FileStream fs = null;
            try
            {
                // A missing file is not an error: the result is a fresh Configuration whose root
                // area is created on first read.
                if (!System.IO.File.Exists(path))
                    return new Configuration();
                
                fs = new System.IO.FileStream(path, System.IO.FileMode.Open);
                // A new XmlDictionaryReaderQuotas object supplies the reader's size and depth
                // limits.
                xdr = XmlDictionaryReader.CreateTextReader(fs, new XmlDictionaryReaderQuotas());
                DataContractSerializer serializer = new DataContractSerializer(typeof(Configuration));
                return (Configuration)serializer.ReadObject(xdr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (xdr != null)
                    xdr.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Parses from an in-memory buffer with no file access; any failure from ReadObject
        /// propagates to the caller.
        /// </summary>
        public static Configuration Load(byte[] config)
        {
            XmlDictionaryReader xdr = null;
            try
            {
                xdr = XmlDictionaryReader.CreateTextReader(config, new XmlDictionaryReaderQuotas());
                DataContractSerializer serializer = new DataContractSerializer(typeof(Configuration));
                return (Configuration)serializer.ReadObject(xdr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (xdr != null)
                    xdr.Close();
            }
        }

        /// <summary>
        /// Not data members, so Save does not write them and they read false after Load.
        /// </summary>
        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised only when a handler is attached.
        /// </summary>
        void SetChanged(String prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion
    }
}
