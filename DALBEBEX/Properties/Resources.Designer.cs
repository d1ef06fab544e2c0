namespace DALBEBEX.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.п.
    /// </summary>
    // Этот класс был автоматически создан пакетом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen,
    // передав параметр /str, или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DALBEBEX.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        
        internal static string LocalizedString01() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6166), resourceCulture);
        }
        
        internal static string LocalizedString02() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6198), resourceCulture);
        }
        
        internal static string LocalizedString03() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6240), resourceCulture);
        }
        
        internal static string LocalizedString04() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6266), resourceCulture);
        }
        
        internal static string LocalizedString05() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6294), resourceCulture);
        }
        
        internal static string LocalizedString06() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6320), resourceCulture);
        }
        
        internal static string LocalizedString07() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6348), resourceCulture);
        }
        
        internal static string LocalizedString08() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6374), resourceCulture);
        }
        
        internal static string LocalizedString09() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6402), resourceCulture);
        }
        
        internal static string LocalizedString10() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6430), resourceCulture);
        }
        
        internal static string LocalizedString11() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6466), resourceCulture);
        }
        
        internal static string LocalizedString12() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6526), resourceCulture);
        }
        
        internal static string LocalizedString13() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6588), resourceCulture);
        }
        
        internal static string LocalizedString14() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6672), resourceCulture);
        }
        
        internal static string LocalizedString15() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6724), resourceCulture);
        }
        
        internal static string LocalizedString16() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6776), resourceCulture);
        }
        
        internal static string LocalizedString17() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6810), resourceCulture);
        }
        
        internal static string LocalizedString18() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6840), resourceCulture);
        }
        
        internal static string LocalizedString19() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6880), resourceCulture);
        }
        
        internal static string LocalizedString20() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6920), resourceCulture);
        }
        
        internal static string LocalizedString21() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6968), resourceCulture);
        }
        
        internal static string LocalizedString22() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(6998), resourceCulture);
        }
        
        internal static string LocalizedString23() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7016), resourceCulture);
        }
        
        internal static string LocalizedString24() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7046), resourceCulture);
        }
        
        internal static string LocalizedString25() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7060), resourceCulture);
        }
        
        internal static string LocalizedString26() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7096), resourceCulture);
        }
        
        internal static string LocalizedString27() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7126), resourceCulture);
        }
        
        internal static string LocalizedString28() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7154), resourceCulture);
        }
        
        internal static string LocalizedString29() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7232), resourceCulture);
        }
        
        internal static string LocalizedString30() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7312), resourceCulture);
        }
        
        internal static string LocalizedString31() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7328), resourceCulture);
        }
        
        internal static string LocalizedString32() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7364), resourceCulture);
        }
        
        internal static string LocalizedString33() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7430), resourceCulture);
        }
        
        internal static string LocalizedString34() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7498), resourceCulture);
        }
        
        internal static string LocalizedString35() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7524), resourceCulture);
        }
        
        internal static string LocalizedString36() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7552), resourceCulture);
        }
        
        internal static string LocalizedString37() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7582), resourceCulture);
        }
        
        internal static string LocalizedString38() {
            return ResourceManager.GetString(global::Localization.StringTable.qRxbGdQXtE(7652), resourceCulture);
        }
    }
}
