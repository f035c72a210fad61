/// <summary>
/// Usage record of one store item, kept by CAccsesBook.
/// </summary>
public class UseStoreItem_Object
{
}
