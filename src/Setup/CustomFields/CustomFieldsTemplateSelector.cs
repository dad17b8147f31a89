/*
 * Chooses the WPF data template for one custom field by switching on the field's type and
 * returning whichever of the nine template properties matches. The template properties are plain
 * settable values, normally assigned where the selector is declared, and WPF calls SelectTemplate
 * for each item it displays. An item that is not a custom-field view model gets no template, and
 * an unrecognised type throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Sage.CRE300.SetupInfrastructure.Setup.CustomFields.ViewModel;
namespace Sage.CRE300.SetupInfrastructure.Setup.CustomFields
{
    public class CustomFieldsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AlphaTemplate { get; set; }
        public DataTemplate NumericTemplate { get; set; }
        public DataTemplate CheckBoxTemplate { get; set; }
        public DataTemplate DateTemplate { get; set; }
        public DataTemplate TimeTemplate { get; set; }
        public DataTemplate PhoneNumberTemplate { get; set; }
        public DataTemplate SocialSecurityNumberTemplate { get; set; }
        public DataTemplate DropDownListTemplate { get; set; }
        public DataTemplate EntityListTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            CustomFieldViewModel customField = item as CustomFieldViewModel;
            // Items that aren't custom-field view models, including null, get null back instead of
            // an exception.
            if (customField == null) { return null; }
            switch (customField.Type)
            {
                case CustomFieldType.Alpha:
                    return AlphaTemplate;
                case CustomFieldType.Numeric:
                    return NumericTemplate;
                case CustomFieldType.CheckBox:
                    return CheckBoxTemplate;
                case CustomFieldType.Date:
                    return DateTemplate;
                case CustomFieldType.Time:
                    return TimeTemplate;
                case CustomFieldType.PhoneNumber:
                    return PhoneNumberTemplate;
                case CustomFieldType.SocialSecurityNumber:
                    return SocialSecurityNumberTemplate;
                case CustomFieldType.DropDownList:
                    return DropDownListTemplate;
                case CustomFieldType.EntityList:
                    return EntityListTemplate;
                // Any type value outside the nine listed cases, such as an integer cast to the
                // enum, throws here instead of quietly showing nothing.
                default:
                    throw new ArgumentOutOfRangeException("item");
            }
        }
    }
}
