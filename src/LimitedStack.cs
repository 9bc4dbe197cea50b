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

	// Devuelve el elemento descartado, o el valor por defecto si no se ha descartado ninguno
	public T Push(T elemento) {
		elementos.AddLast(elemento);
		T descartado = default(T);
		if (elementos.Count > limite) {
			descartado = elementos.First.Value;
			elementos.RemoveFirst();
		}
		return descartado;
	}

	public T Pop() {
		T elemento = elementos.Last.Value;
		elementos.RemoveLast();
		return elemento;
	}
}
