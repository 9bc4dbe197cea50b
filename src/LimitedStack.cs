using System.Collections.Generic;

/// <summary>
/// Pila con un limite de elementos: al apilar por encima del limite se descarta el mas antiguo
/// </summary>
public class LimitedStack<T> {
	private readonly int limite;
	private readonly LinkedList<T> elementos = new LinkedList<T>();

	public LimitedStack(int limite) {
		this.limite = limite;
	}

	public int Count {
		get { return elementos.Count; }
	}

	public void Push(T elemento) {
		elementos.AddLast(elemento);
		if (elementos.Count > limite) {
			elementos.RemoveFirst();
		}
	}

	public T Pop() {
		T elemento = elementos.Last.Value;
		elementos.RemoveLast();
		return elemento;
	}
}
