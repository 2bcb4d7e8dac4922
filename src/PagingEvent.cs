/*
 * Int-carrying UnityEvent; PagingView raises it with the new page number.
 */
using UnityEngine.Events;

public class PagingEvent : UnityEvent<int>
{
}
