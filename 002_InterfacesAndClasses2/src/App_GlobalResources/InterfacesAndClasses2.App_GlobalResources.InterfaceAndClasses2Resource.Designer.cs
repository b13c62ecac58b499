namespace InterfacesAndClasses2.App_GlobalResources {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class InterfaceAndClasses2Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal InterfaceAndClasses2Resource() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("InterfacesAndClasses2.App_GlobalResources.InterfaceAndClasses2Resource", typeof(InterfaceAndClasses2Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selecter..
        /// </summary>
        internal static string DROPDOWN_NO_PARAMETER {
            get {
                return ResourceManager.GetString("DROPDOWN_NO_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error.
        /// </summary>
        internal static string MSG_ERR_CAPTION {
            get {
                return ResourceManager.GetString("MSG_ERR_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error during HTTP request to &apos;{0}&apos;.
        /// </summary>
        internal static string MSG_ERR_HTTP_REQUEST {
            get {
                return ResourceManager.GetString("MSG_ERR_HTTP_REQUEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error during HTTP request to &apos;{0}&apos;.{2} HTTP Status code : &apos;{1}&apos;.
        /// </summary>
        internal static string MSG_ERR_HTTP_REQUEST_ERROR {
            get {
                return ResourceManager.GetString("MSG_ERR_HTTP_REQUEST_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception during HTTP request to &apos;{0}&apos;.
        /// </summary>
        internal static string MSG_ERR_HTTP_REQUEST_EXCEPTION {
            get {
                return ResourceManager.GetString("MSG_ERR_HTTP_REQUEST_EXCEPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error during HTTP request to &apos;{0}&apos;.{1} Code 404: reason: Link not found.
        /// </summary>
        internal static string MSG_ERR_HTTP_REQUEST_NULL {
            get {
                return ResourceManager.GetString("MSG_ERR_HTTP_REQUEST_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à HTTP request timed out.
        /// </summary>
        internal static string MSG_ERR_HTTP_TIMEOUT {
            get {
                return ResourceManager.GetString("MSG_ERR_HTTP_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à HTTP request timed out. {0}.
        /// </summary>
        internal static string MSG_ERR_HTTP_TIMEOUT_EXCEPTION {
            get {
                return ResourceManager.GetString("MSG_ERR_HTTP_TIMEOUT_EXCEPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No useable commands in GPL file &apos;{0}&apos;.
        /// </summary>
        internal static string MSG_ERR_NO_COMMNADS_FOUND {
            get {
                return ResourceManager.GetString("MSG_ERR_NO_COMMNADS_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No useable response data to recover.
        /// </summary>
        internal static string MSG_ERR_NO_DATA {
            get {
                return ResourceManager.GetString("MSG_ERR_NO_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No available files in the specified Parameter.
        /// </summary>
        internal static string MSG_ERR_NO_FILES {
            get {
                return ResourceManager.GetString("MSG_ERR_NO_FILES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The &apos;/{0}&apos; folder do not exists.
        /// </summary>
        internal static string MSG_ERR_NO_FOLDER {
            get {
                return ResourceManager.GetString("MSG_ERR_NO_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error : Playlist {0} Do not exists..
        /// </summary>
        internal static string MSG_ERR_NO_PLAYLIST {
            get {
                return ResourceManager.GetString("MSG_ERR_NO_PLAYLIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select an Alarm Zone.
        /// </summary>
        internal static string MSG_SELECT_ALARM_ZONE {
            get {
                return ResourceManager.GetString("MSG_SELECT_ALARM_ZONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select an Audio Device.
        /// </summary>
        internal static string MSG_SELECT_AUDIO_DEVICE {
            get {
                return ResourceManager.GetString("MSG_SELECT_AUDIO_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Consumer.
        /// </summary>
        internal static string MSG_SELECT_CONSUMER {
            get {
                return ResourceManager.GetString("MSG_SELECT_CONSUMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Counter.
        /// </summary>
        internal static string MSG_SELECT_COUNTER {
            get {
                return ResourceManager.GetString("MSG_SELECT_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Data Receiving Feed.
        /// </summary>
        internal static string MSG_SELECT_DATA_FEED {
            get {
                return ResourceManager.GetString("MSG_SELECT_DATA_FEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Data Sending Feed.
        /// </summary>
        internal static string MSG_SELECT_DATA_SENDING_FEED {
            get {
                return ResourceManager.GetString("MSG_SELECT_DATA_SENDING_FEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Device.
        /// </summary>
        internal static string MSG_SELECT_DEVICE {
            get {
                return ResourceManager.GetString("MSG_SELECT_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Meteo Device.
        /// </summary>
        internal static string MSG_SELECT_METEO_DEVICE {
            get {
                return ResourceManager.GetString("MSG_SELECT_METEO_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Meter.
        /// </summary>
        internal static string MSG_SELECT_METER {
            get {
                return ResourceManager.GetString("MSG_SELECT_METER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Mixer.
        /// </summary>
        internal static string MSG_SELECT_MIXER {
            get {
                return ResourceManager.GetString("MSG_SELECT_MIXER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select a Process.
        /// </summary>
        internal static string MSG_SELECT_PROCESS {
            get {
                return ResourceManager.GetString("MSG_SELECT_PROCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select an Rcu.
        /// </summary>
        internal static string MSG_SELECT_RCU {
            get {
                return ResourceManager.GetString("MSG_SELECT_RCU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connector :COM &lt;IP or COM0&gt;.
        /// </summary>
        internal static string MSG_SERIAL {
            get {
                return ResourceManager.GetString("MSG_SERIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Close Network connection....
        /// </summary>
        internal static string MSG_TCP_CLOSE {
            get {
                return ResourceManager.GetString("MSG_TCP_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à [ERR] No Network connetion....
        /// </summary>
        internal static string MSG_TCP_CONNECTION_LOST {
            get {
                return ResourceManager.GetString("MSG_TCP_CONNECTION_LOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trying to open Network connection:  &apos;{0}&apos;:&apos;{1}&apos;.
        /// </summary>
        internal static string MSG_TCP_OPENING {
            get {
                return ResourceManager.GetString("MSG_TCP_OPENING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à [ERR] Network connection NOT ready....
        /// </summary>
        internal static string MSG_TCP_OPENING_NOT_READY {
            get {
                return ResourceManager.GetString("MSG_TCP_OPENING_NOT_READY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network connection ready....
        /// </summary>
        internal static string MSG_TCP_OPENING_READY {
            get {
                return ResourceManager.GetString("MSG_TCP_OPENING_READY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select.
        /// </summary>
        internal static string SELECT {
            get {
                return ResourceManager.GetString("SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TCP connection.
        /// </summary>
        internal static string TCP_CONNECTION {
            get {
                return ResourceManager.GetString("TCP_CONNECTION", resourceCulture);
            }
        }
    }
}
