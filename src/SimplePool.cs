using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses cells made from one prefab: the first element_using_count elements are shown, the rest
/// stay hidden until a longer list needs them.
/// </summary>
public class SimplePool<T>
{
    GameObject prefab;
    Transform parent;
    List<SimplePool_element<T>> elements = new List<SimplePool_element<T>>();

    public int element_using_count { get; private set; }

    /// <summary>
    /// isActivate is the state the prefab itself is left in; a template cell in the scene is hidden
    /// with false.
    /// </summary>
    public SimplePool(GameObject prefab, Transform parent, bool isActivate = false)
    {
        this.prefab = prefab;
        this.parent = parent;
        prefab.SetActive(isActivate);
    }

    public void Use_withList(List<T> list)
    {
        Use_withList(list, parent);
    }

    /// <summary>
    /// Shows exactly one cell per item, in list order, under the given parent.
    /// </summary>
    public void Use_withList(List<T> list, Transform parent)
    {
        element_using_count = 0;
        foreach (T item in list)
        {
            Use(item, parent);
        }
        for (int i = element_using_count; i < elements.Count; i++)
        {
            elements[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows one more cell after the ones in use.
    /// </summary>
    public SimplePool_element<T> Add_Use(T item)
    {
        return Use(item, parent);
    }

    public SimplePool_element<T> Get_Element(T item)
    {
        for (int i = 0; i < element_using_count; i++)
        {
            if (EqualityComparer<T>.Default.Equals(elements[i].Data, item))
                return elements[i];
        }
        return null;
    }

    public void Destroy_All()
    {
        foreach (var element in elements)
        {
            element.gameObject.SetActive(false);
        }
        element_using_count = 0;
    }

    /// <summary>
    /// Hides one cell and moves it behind the ones still in use.
    /// </summary>
    public void Destroy(SimplePool_element<T> element)
    {
        int index = elements.IndexOf(element);
        if (index < 0 || index >= element_using_count)
            return;
        elements.RemoveAt(index);
        elements.Add(element);
        element_using_count--;
        element.gameObject.SetActive(false);
    }

    SimplePool_element<T> Use(T item, Transform parent)
    {
        if (element_using_count >= elements.Count)
        {
            GameObject obj = Object.Instantiate(prefab);
            var created = obj.GetComponent<SimplePool_element<T>>();
            created.pool_parent = this;
            elements.Add(created);
        }
        var element = elements[element_using_count];
        element_using_count++;
        element.transform.SetParent(parent);
        element.transform.SetAsLastSibling();
        element.gameObject.SetActive(true);
        element.Instantiate(item);
        return element;
    }
}
