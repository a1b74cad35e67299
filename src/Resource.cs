using System;
using System.Windows.Markup;

namespace Miviro.UniConfig
{
    /// <summary>
    /// Markup extension that returns the object stored under ResourceKey in the project's
    /// Properties.Resources.
    /// </summary>
    public class Resource : MarkupExtension
    {
        //сохраняем ключ доступа к ресурсу 
        public string ResourceKey { get; set; }

        //поскольку используем он в XAML, то делаем конструктор
        public Resource(string resourceKey)
        {
            ResourceKey = resourceKey;
        }

        /// <summary>
        /// GetObject uses the current UI culture and returns null for an unknown key.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // если идентификатор не указан, то возвращаем null 
            if (string.IsNullOrEmpty(ResourceKey))
                return null;

            // возвращаем проинициализированный компонент
            return Properties.Resources.ResourceManager.GetObject(ResourceKey);

        }
    }
}
