namespace Sage.CRE300.SetupInfrastructure.Setup.CustomFields.ViewModel
{
    /// <summary>
    /// The kinds of entry a custom field takes.
    /// </summary>
    public enum CustomFieldType
    {
        Alpha,
        Numeric,
        CheckBox,
        Date,
        Time,
        PhoneNumber,
        SocialSecurityNumber,
        DropDownList,
        EntityList
    }
}
